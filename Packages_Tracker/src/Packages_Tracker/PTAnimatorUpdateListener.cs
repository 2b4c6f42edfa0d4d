using Android.Animation;
using Android.Views;

namespace Packages_Tracker
{
    /// <summary>
    /// Applies each animated value to a view as its height (vertical) or width, so the view resizes
    /// frame by frame.
    /// </summary>
    public class PTAnimatorUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
    {
        private bool isVertical;
        private View view;
        private ViewGroup.LayoutParams lp;

        public PTAnimatorUpdateListener(bool isVertical, View view, ViewGroup.LayoutParams lp)
        {
            this.isVertical = isVertical;
            this.view = view;
            this.lp = lp;
        }

        public void OnAnimationUpdate(ValueAnimator valueAnimator)
        {
            if (isVertical)
            {
                // The animator must produce integer values for this cast.
                lp.Height = (int)valueAnimator.AnimatedValue;
            }
            else
            {
                lp.Width = (int)valueAnimator.AnimatedValue;
            }
            // Assigning the parameters again and requesting layout makes the new size take effect
            // on this frame.
            view.LayoutParameters = lp;
            view.RequestLayout();
        }
    }
}
