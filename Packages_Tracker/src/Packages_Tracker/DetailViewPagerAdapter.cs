/*
 * Pager adapter that serves fragments in the order AddFragment received them; the page count is
 * the number of fragments added.
 */
using AndroidX.Fragment.App;
using Android.App;

namespace Packages_Tracker
{
    public class DetailViewPagerAdapter : FragmentPagerAdapter
    {
        private List<AndroidX.Fragment.App.Fragment> mFragmentList = new List<AndroidX.Fragment.App.Fragment>();
        public override int Count => mFragmentList.Count;

        public DetailViewPagerAdapter(AndroidX.Fragment.App.FragmentManager manager) : base(manager)
        {
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            return mFragmentList[position];
        }

        /// <summary>
        /// Fragments must be added before the pager asks for a position, because GetItem indexes
        /// this list directly.
        /// </summary>
        public void AddFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            mFragmentList.Add(fragment);
        }
    }
}
