/*
 * Contract for a layout that expands and collapses, either with defaults or with a given animation
 * duration and time interpolator, and reports its state and animation events to a listener.
 */
using Android.Animation;

namespace Packages_Tracker
{
    public interface IPTExpandableLayout
    {
        void Toggle();
        void Toggle(long duration, ITimeInterpolator interpolator);
        void Expand();
        void Expand(long duration, ITimeInterpolator interpolator);
        void Collapse();
        void Collapse(long duration, ITimeInterpolator interpolator);
        void SetListener(IPTExpandableLayoutListener listener);
        void SetDuration(int duration);
        void SetExpanded(bool expanded);
        bool IsExpanded();
        void SetInterpolator(ITimeInterpolator interpolator);
    }
}
