using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;

namespace Packages_Tracker
{
    /// <summary>
    /// Hides the add button while the list scrolls down and shows it again when it scrolls up.
    /// </summary>
    public class MainListScrollListener : RecyclerView.OnScrollListener
    {
        private readonly FloatingActionButton mAddFab;

        public MainListScrollListener(FloatingActionButton addFab)
        {
            mAddFab = addFab;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            if (dy > 0)
                mAddFab.Hide();
            else if (dy < 0)
                mAddFab.Show();
        }
    }
}
