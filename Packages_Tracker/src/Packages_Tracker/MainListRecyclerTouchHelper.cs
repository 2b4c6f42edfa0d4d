using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Swipes on the main list: each direction runs the action the settings give it (0 delete,
    /// 1 update, 2 mark delivered). Swipe is a pro feature: no swipe unless pro is bought and the
    /// setting is on (as the settings page shows it), or while packages are being selected.
    /// </summary>
    public class MainListRecyclerTouchHelper : ItemTouchHelper.SimpleCallback
    {
        private readonly RecyclerItemTouchHelperListener listener;

        public MainListRecyclerTouchHelper(int dragDirs, int swipeDirs, RecyclerItemTouchHelperListener listener) : base(dragDirs, swipeDirs)
        {
            this.listener = listener;
        }

        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (!(App.settings.isLocalProEnabled && App.settings.listElementSwipeEnabled) || (listener is MainActivityFragment fragment && fragment.GetMultiSelect()))
                return 0;
            return base.GetSwipeDirs(recyclerView, viewHolder);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target) => false;

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            int position = viewHolder.AdapterPosition;
            int optionSwipe = direction == ItemTouchHelper.Left ? App.settings.listElementSwipeLeft : App.settings.listElementSwipeRight;
            listener.OnSwiped(viewHolder, direction, position);
            listener.OnSwiped(optionSwipe, position);
        }

        /// <summary>The swiped row is drawn back in place.</summary>
        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            base.ClearView(recyclerView, viewHolder);
            var adapter = recyclerView.GetAdapter();
            int position = viewHolder.AdapterPosition;
            if (adapter != null && position >= 0 && position < adapter.ItemCount)
                adapter.NotifyItemChanged(position);
        }

        /// <summary>Told of a swipe: the direction, then the action the settings give it.</summary>
        public interface RecyclerItemTouchHelperListener
        {
            void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction, int position);
            void OnSwiped(int optionSwipe, int position);
        }
    }
}
