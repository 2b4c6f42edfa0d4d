using Android.Views;
using Google.Android.Material.BottomNavigation;

namespace Packages_Tracker
{
    /// <summary>
    /// Moves the detail's pager to the page of the tapped bottom bar item.
    /// </summary>
    public class PackageDetailBottomNavigationViewItemSelectedListener : Java.Lang.Object, BottomNavigationView.IOnNavigationItemSelectedListener
    {
        private readonly PackageDetailActivityFragment fragment;

        public PackageDetailBottomNavigationViewItemSelectedListener(PackageDetailActivityFragment fragment)
        {
            this.fragment = fragment;
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            item.SetChecked(true);
            fragment.BottomNavigationViewNavigate(item.ItemId);
            return true;
        }
    }
}
