using Android.Content;
using Android.Util;
using AndroidX.ViewPager.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// The detail's pager of list, map and web pages, which the bottom navigation bar moves.
    /// </summary>
    public class CustomViewPager : ViewPager
    {
        public CustomViewPager(Context context) : base(context) { }

        public CustomViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
