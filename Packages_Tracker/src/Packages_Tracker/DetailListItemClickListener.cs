using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Turns a single tap on a state of a date group's list into an item click with the state's
    /// position in that list.
    /// </summary>
    public class DetailListItemClickListener : Java.Lang.Object, RecyclerView.IOnItemTouchListener
    {
        private readonly ClickListener mClickListener;
        private readonly GestureDetector mGestureDetector;

        public DetailListItemClickListener(Context context, RecyclerView recyclerView, ClickListener clickListener)
        {
            mClickListener = clickListener;
            mGestureDetector = new GestureDetector(context, new DetailListGestureListener());
        }

        /// <summary>The touch goes on to the list; only a completed tap counts as a click.</summary>
        public bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
        {
            View child = rv.FindChildViewUnder(e.GetX(), e.GetY());
            if (child != null && mClickListener != null && mGestureDetector.OnTouchEvent(e))
            {
                mClickListener.OnItemClick(child, rv.GetChildAdapterPosition(child));
            }
            return false;
        }

        public void OnTouchEvent(RecyclerView rv, MotionEvent e) { }

        public void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        /// <summary>Answers single taps, so they become clicks.</summary>
        private class DetailListGestureListener : GestureDetector.SimpleOnGestureListener
        {
            public override bool OnSingleTapUp(MotionEvent e) => true;
        }
    }
}
