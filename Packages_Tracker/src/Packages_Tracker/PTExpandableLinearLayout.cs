/*
 * Animates this layout's height between a remembered full height and closePosition. Collapse
 * stores MeasuredHeight in layoutSize while open, and Expand animates from closePosition back to
 * that stored value; SetExpanded does the same jump with no animation. Each run builds a
 * ValueAnimator whose update listener applies the values to LayoutParameters and whose end
 * listener gets the state of the moment. isAnimating and isExpanded change only through
 * SetIsAnimating, SetIsExpanded and SetExpanded.
 */
using Android.Animation;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Vertical layout that opens to its full height and closes to closePosition with an animated
    /// height.
    /// </summary>
    public class PTExpandableLinearLayout : LinearLayout, IPTExpandableLayout
    {
        private int duration = 300;
        private ITimeInterpolator interpolator;
        private IPTExpandableLayoutListener listener;
        /// <summary>
        /// Starts open, so the first Toggle collapses.
        /// </summary>
        private bool isExpanded = true;
        private bool isAnimating;
        private int layoutSize;
        /// <summary>
        /// Closed height in pixels; 0 hides the content fully.
        /// </summary>
        private int closePosition = 0;

        public PTExpandableLinearLayout(Context context) : base(context) { }

        public PTExpandableLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void Toggle() => Toggle(duration, interpolator);

        public void Toggle(long duration, ITimeInterpolator interpolator)
        {
            if (isExpanded) Collapse(duration, interpolator);
            else Expand(duration, interpolator);
        }

        public void Expand() => Expand(duration, interpolator);

        public void Expand(long duration, ITimeInterpolator interpolator)
        {
            // A call made while isAnimating is set is dropped, not queued.
            if (isAnimating) return;
            CreateExpandAnimator(closePosition, layoutSize, duration, interpolator).Start();
        }

        public void Collapse() => Collapse(duration, interpolator);

        /// <summary>The full height is taken before closing, so Expand can open to it again.</summary>
        public void Collapse(long duration, ITimeInterpolator interpolator)
        {
            if (isAnimating) return;
            // Height is measured only while open; collapsing again when closed animates from the
            // last stored height.
            if (isExpanded) layoutSize = MeasuredHeight;
            CreateExpandAnimator(layoutSize, closePosition, duration, interpolator).Start();
        }

        public void SetListener(IPTExpandableLayoutListener listener) => this.listener = listener;

        public void SetDuration(int duration) => this.duration = duration;

        public void SetExpanded(bool expanded)
        {
            if (isExpanded && !expanded) layoutSize = MeasuredHeight;
            // Needs LayoutParameters to exist, that is, the view must already be in a parent.
            LayoutParameters.Height = expanded ? layoutSize : closePosition;
            isExpanded = expanded;
            RequestLayout();
        }

        public bool IsExpanded() => isExpanded;

        public void SetInterpolator(ITimeInterpolator interpolator) => this.interpolator = interpolator;

        public void SetIsAnimating(bool isAnimating) => this.isAnimating = isAnimating;

        public void SetIsExpanded(bool isExpanded) => this.isExpanded = isExpanded;

        private ValueAnimator CreateExpandAnimator(int from, int to, long duration, ITimeInterpolator interpolator)
        {
            ValueAnimator animator = ValueAnimator.OfInt(from, to);
            animator.SetDuration(duration);
            animator.SetInterpolator(interpolator);
            animator.AddUpdateListener(new PTAnimatorUpdateListener(true, this, LayoutParameters));
            // The ints and bools are passed by value, so the listener sees them as they were when
            // the animator was built, plus the target height to.
            animator.AddListener(new PTAnimatorListenerAdapter(this, isAnimating, listener, layoutSize, closePosition, isExpanded, to));
            return animator;
        }
    }
}
