using System.Linq;
using Android.Views;

namespace Packages_Tracker
{
    /// <summary>
    /// A tap on a state opens its place on the map; the position in the group's list is added to
    /// the group's offset among all the states.
    /// </summary>
    public class DetailListOnItemClickListener : ClickListener
    {
        private readonly PackageDetailActivity mPDActivity;
        private readonly MainActivity mMainActivity;
        private readonly int mInitialPosition;

        public DetailListOnItemClickListener(PackageDetailActivity activity, int initialPosition)
        {
            mPDActivity = activity;
            mInitialPosition = initialPosition;
        }

        public DetailListOnItemClickListener(MainActivity activity, int initialPosition)
        {
            mMainActivity = activity;
            mInitialPosition = initialPosition;
        }

        public void OnItemClick(View view, int position)
        {
            if (position < 0)
                return;
            // The host's detail fragment (on a tablet it sits in MainActivity's right pane).
            AndroidX.Fragment.App.FragmentActivity host = mPDActivity != null ? mPDActivity : mMainActivity;
            host.SupportFragmentManager.Fragments.OfType<PackageDetailActivityFragment>().LastOrDefault()?
                .ClickDetailItem(mInitialPosition + position);
        }

        public void OnLongItemClick(View view, int position) { }
    }
}
