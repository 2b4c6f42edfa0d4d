/*
 * Callbacks raised around an expandable layout's animation and its opening and closing steps.
 */
namespace Packages_Tracker
{
    public interface IPTExpandableLayoutListener
    {
        void OnAnimationStart();
        void OnAnimationEnd();
        void OnPreOpen();
        void OnPreClose();
        void OnOpened();
        void OnClosed();
    }
}
