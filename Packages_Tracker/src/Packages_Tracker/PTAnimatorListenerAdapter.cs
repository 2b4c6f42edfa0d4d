/*
 * Turns the start and end of an expand/collapse animation on PTExpandableLinearLayout into layout
 * state updates and listener callbacks. The target value, animationTo, is compared with layoutSize
 * (open) and closePosition (closed) to pick which callbacks to fire.
 */
using Android.Animation;

namespace Packages_Tracker
{
    public class PTAnimatorListenerAdapter : AnimatorListenerAdapter
    {
        private PTExpandableLinearLayout el;
        private bool isAnimating;
        private IPTExpandableLayoutListener listener;
        private int layoutSize;
        private int closePosition;
        private bool isExpanded;
        private int animationTo;

        public PTAnimatorListenerAdapter(PTExpandableLinearLayout el, bool isAnimating, IPTExpandableLayoutListener listener, int layoutSize, int closePosition, bool isExpanded, int animationTo)
        {
            this.el = el;
            this.isAnimating = isAnimating;
            this.listener = listener;
            this.layoutSize = layoutSize;
            this.closePosition = closePosition;
            this.isExpanded = isExpanded;
            this.animationTo = animationTo;
        }

        /// <summary>
        /// With layoutSize 300, closePosition 0 and animationTo 300, OnPreOpen fires. If
        /// animationTo matches neither value, only OnAnimationStart fires. If both values are
        /// equal, the open branch wins.
        /// </summary>
        public override void OnAnimationStart(Animator animation)
        {
            el.SetIsAnimating(true);

            if (listener is not null)
            {
                listener.OnAnimationStart();
                if (layoutSize == animationTo)
                {
                    listener.OnPreOpen();
                }
                else if (closePosition == animationTo)
                {
                    listener.OnPreClose();
                }
            }
        }

        public override void OnAnimationEnd(Animator animation)
        {
            el.SetIsAnimating(false);
            // Any target above closePosition counts as expanded, even a partial one such as 150 of
            // 300.
            el.SetIsExpanded(animationTo > closePosition);

            if (listener is not null)
            {
                listener.OnAnimationEnd();
                if (animationTo == layoutSize)
                {
                    listener.OnOpened();
                }
                else if (animationTo == closePosition)
                {
                    listener.OnClosed();
                }
            }
        }
    }
}
