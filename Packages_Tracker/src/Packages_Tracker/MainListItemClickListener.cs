using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Turns taps and long presses on the main list into item clicks with the item's position.
    /// </summary>
    public class MainListItemClickListener : Java.Lang.Object, RecyclerView.IOnItemTouchListener
    {
        private readonly ClickListener mClickListener;
        private readonly GestureDetector mGestureDetector;

        public MainListItemClickListener(Context context, RecyclerView recyclerView, ClickListener clickListener)
        {
            mClickListener = clickListener;
            mGestureDetector = new GestureDetector(context, new MainListGestureListener(recyclerView, clickListener));
        }

        /// <summary>A single tap on an item is its click; the touch goes on to the list.</summary>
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

        /// <summary>Answers single taps (so they become clicks) and long presses.</summary>
        private class MainListGestureListener : GestureDetector.SimpleOnGestureListener
        {
            private readonly RecyclerView mRecyclerView;
            private readonly ClickListener mClickListener;

            public MainListGestureListener(RecyclerView recyclerView, ClickListener clickListener)
            {
                mRecyclerView = recyclerView;
                mClickListener = clickListener;
            }

            public override bool OnSingleTapUp(MotionEvent e) => true;

            public override void OnLongPress(MotionEvent e)
            {
                View child = mRecyclerView.FindChildViewUnder(e.GetX(), e.GetY());
                if (child != null && mClickListener != null)
                {
                    mClickListener.OnLongItemClick(child, mRecyclerView.GetChildAdapterPosition(child));
                }
            }
        }
    }
}
