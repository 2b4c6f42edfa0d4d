using Android.Views;

namespace Packages_Tracker
{
    /// <summary>
    /// A tap on a package opens it, or, while packages are being selected, selects or unselects
    /// it; a long press starts the selection.
    /// </summary>
    public class MainListOnItemClickListener : ClickListener
    {
        private readonly MainActivity mActivity;

        public MainListOnItemClickListener(MainActivity activity)
        {
            mActivity = activity;
        }

        public void OnItemClick(View view, int position)
        {
            if (position < 0)
                return;
            if (mActivity.isMultiSelect)
                mActivity.MultiSelect(position);
            else
                mActivity.OpenPackage(position);
        }

        public void OnLongItemClick(View view, int position)
        {
            if (position < 0)
                return;
            mActivity.MultiSelect(position, true);
        }
    }
}
