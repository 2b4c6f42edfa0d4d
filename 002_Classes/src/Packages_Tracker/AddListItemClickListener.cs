using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Tells a ClickListener which row of a list was tapped; the add screen's carrier and country
    /// lists pick their item this way.
    /// </summary>
    public class AddListItemClickListener : Java.Lang.Object, RecyclerView.IOnItemTouchListener
    {
        private readonly ClickListener mListener;
        private readonly GestureDetector mGestureDetector;

        public AddListItemClickListener(Context context, ClickListener listener)
        {
            mListener = listener;
            mGestureDetector = new GestureDetector(context, new TapListener());
        }

        public bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e)
        {
            View child = rv.FindChildViewUnder(e.GetX(), e.GetY());
            if (child != null && mGestureDetector.OnTouchEvent(e))
            {
                mListener.OnItemClick(child, rv.GetChildAdapterPosition(child));
                return true;
            }
            return false;
        }

        public void OnTouchEvent(RecyclerView rv, MotionEvent e) { }

        public void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        private class TapListener : GestureDetector.SimpleOnGestureListener
        {
            public override bool OnSingleTapUp(MotionEvent e) => true;
        }
    }
}
