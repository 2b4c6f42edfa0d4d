// Stand-in for AndroidX.RecyclerView: RecyclerView binds every item of its adapter (OnCreateViewHolder +
// OnBindViewHolder) when the adapter is set and when notified; the device taps an item through the
// item touch listeners (a tap at x 0, y = the position) and the item view, and swipes through the
// attached ItemTouchHelper. DiffUtil computes the difference with the app's callbacks (longest common
// sequence of AreItemsTheSame, then AreContentsTheSame) and dispatches it to the adapter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int NoPosition = -1;

        private Adapter adapter;
        private LayoutManager layout;
        private readonly List<ViewHolder> holders = new();
        private readonly List<IOnItemTouchListener> touchListeners = new();
        private readonly List<OnScrollListener> scrollListeners = new();
        internal ItemTouchHelper TouchHelper;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// The list never scrolls in this stub, so the state is idle whenever it is read.
        /// </summary>
        public int ScrollState => ScrollStateIdle;
        public bool IsComputingLayout { get; private set; }
        public bool NestedScrollingEnabled { get; set; } = true;
        public bool LongClickable { get; set; }

        public Adapter GetAdapter() => adapter;
        /// <summary>
        /// Setting an adapter binds every item right away, even far off screen. Android binds only
        /// the items a layout pass shows.
        /// </summary>
        public void SetAdapter(Adapter value)
        {
            adapter?.Views.Remove(this);
            adapter = value;
            adapter?.Views.Add(this);
            Bind();
        }

        public LayoutManager GetLayoutManager() => layout;
        public void SetLayoutManager(LayoutManager value) { layout = value; if (value != null) value.View = this; }
        public void SetHasFixedSize(bool hasFixedSize) { }
        public void SetItemAnimator(ItemAnimator animator) { }
        public void AddItemDecoration(ItemDecoration decor) { }
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void AddOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Add(listener);
        public void RemoveOnItemTouchListener(IOnItemTouchListener listener) => touchListeners.Remove(listener);
        /// <summary>
        /// These scrolls do nothing, since every item stays bound and counted as visible.
        /// </summary>
        public void ScrollToPosition(int position) { }
        public void SmoothScrollToPosition(int position) { }

        /// <summary>The item views, in adapter order (the device prints them).</summary>
        public IReadOnlyList<ViewHolder> Holders => holders;

        /// <summary>Binds every item: a new holder for each position.</summary>
        internal void Bind()
        {
            IsComputingLayout = true;
            try
            {
                RemoveAllViews();
                holders.Clear();
                if (adapter == null) return;
                int count = adapter.ItemCount;
                for (int i = 0; i < count; i++)
                {
                    int type = adapter.GetItemViewType(i);
                    ViewHolder holder = adapter.OnCreateViewHolder(this, type);
                    holder.Position = i;
                    holder.ItemViewType = type;
                    holder.Owner = this;
                    // Only the two-argument bind is called, so an adapter that overrides just the
                    // payload overload never sees it run. Android binds through the payload
                    // overload, with an empty list on a full bind.
                    adapter.OnBindViewHolder(holder, i);
                    holders.Add(holder);
                    AddView(holder.ItemView);
                }
            }
            finally { IsComputingLayout = false; }
        }

        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);
        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        /// <summary>The item under a touch: items are stacked one per unit of y.</summary>
        public View FindChildViewUnder(float x, float y)
        {
            int i = (int)y;
            return i >= 0 && i < holders.Count ? holders[i].ItemView : null;
        }

        /// <summary>The device taps the item at a position.</summary>
        /// <summary>The device taps the item at a position, or holds it (a long press, which clicks nothing).</summary>
        public void TapItem(int position, bool hold = false)
        {
            if (position < 0 || position >= holders.Count) throw new ArgumentOutOfRangeException(nameof(position), "no item " + position);
            View item = holders[position].ItemView;
            foreach (var l in touchListeners.ToList())
                foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
                {
                    var e = new MotionEvent(action, 0, position + 0.5f, action == MotionEventActions.Up && hold ? 1000 : 0);
                    if (l.OnInterceptTouchEvent(this, e)) l.OnTouchEvent(this, e);
                }
            // The click happens even when a touch listener took the events. On Android, an
            // intercepted gesture cancels the child's touch, and no click follows.
            if (!hold) item.PerformClick();
        }

        /// <summary>The device swipes the item at a position (ItemTouchHelper.Left or Right).</summary>
        public void SwipeItem(int position, int direction)
        {
            if (position < 0 || position >= holders.Count) throw new ArgumentOutOfRangeException(nameof(position), "no item " + position);
            if (TouchHelper == null) throw new InvalidOperationException("the list takes no swipe");
            TouchHelper.Swipe(this, holders[position], direction);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new();
            internal int Batch;

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            public bool HasStableIds { get; set; }

            /// <summary>
            /// Any notification rebinds the whole list with new holders, and nothing happens while
            /// Batch is above 0. Android rebinds only the positions named and reuses holders.
            /// </summary>
            private void Changed() { if (Batch == 0) foreach (var v in Views.ToList()) v.Bind(); }

            public void NotifyDataSetChanged() => Changed();
            public void NotifyItemChanged(int position) => Changed();
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();
            public void NotifyItemInserted(int position) => Changed();
            public void NotifyItemRemoved(int position) => Changed();
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Changed();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// A null view throws ArgumentNullException here, where Android's ViewHolder throws
            /// IllegalArgumentException.
            /// </summary>
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }

            public View ItemView { get; }
            internal int Position = NoPosition;
            internal RecyclerView Owner;
            public int ItemViewType { get; internal set; }
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public int BindingAdapterPosition => Position;
            public int AbsoluteAdapterPosition => Position;
            public bool IsRecyclable { get; set; } = true;
            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView View;
            public virtual bool CanScrollVertically() => true;
            public virtual bool CanScrollHorizontally() => false;
            public bool AutoMeasureEnabled { get; set; } = true;
            public int ItemCount => View?.GetAdapter()?.ItemCount ?? 0;
            public void ScrollToPosition(int position) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public interface IOnItemTouchListener
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
        }

        public abstract class ItemAnimator : Java.Lang.Object { }
        public abstract class ItemDecoration : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;

        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// reverseLayout is ignored, so items always come in adapter order.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }

        public int Orientation { get; set; } = Vertical;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        public override bool CanScrollVertically() => Orientation == Vertical;

        public void ScrollToPositionWithOffset(int position, int offset) { }
        /// <summary>
        /// Every item counts as visible, so first is 0 and last is ItemCount - 1 (-1 on an empty
        /// list), whatever the screen size.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
    }

    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;

        private readonly Callback callback;

        public ItemTouchHelper(Callback callback) { this.callback = callback; }

        public void AttachToRecyclerView(RecyclerView recyclerView) { if (recyclerView != null) recyclerView.TouchHelper = this; }

        internal void Swipe(RecyclerView rv, RecyclerView.ViewHolder holder, int direction)
        {
            int allowed = callback.SwipeDirs(rv, holder);
            if ((allowed & direction) == 0) return;
            callback.OnSelectedChanged(holder, ActionStateSwipe);
            // One draw call stands for the whole swipe, with a null canvas and dX of -1 (Left) or
            // 1 (any other direction). Android calls OnChildDraw on each frame with a real canvas
            // and pixel offsets.
            callback.OnChildDraw(null, rv, holder, direction == Left ? -1 : 1, 0, ActionStateSwipe, true);
            callback.OnSwiped(holder, direction);
            callback.ClearView(rv, holder);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            internal int SwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => GetMovementFlags(recyclerView, viewHolder) >> 8 & 0xff;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnChildDrawOver(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual int ConvertToAbsoluteDirection(int flags, int layoutDirection) => flags;
            /// <summary>
            /// Drag flags land in the low byte here. Android's MakeMovementFlags puts swipe|drag in
            /// bits 0-7, swipe in bits 8-15 and drag in bits 16-23, so only the swipe byte matches.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => dragFlags | swipeFlags << 8;
        }

        public abstract class SimpleCallback : Callback
        {
            private readonly int dragDirs, swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs) { this.dragDirs = dragDirs; this.swipeDirs = swipeDirs; }

            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipeDirs;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
                MakeMovementFlags(dragDirs, GetSwipeDirs(recyclerView, viewHolder));
        }
    }

    public class DiffUtil : Java.Lang.Object
    {
        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
            public virtual Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition) => null;
        }

        public static DiffResult CalculateDiff(Callback cb) => CalculateDiff(cb, true);

        /// <summary>
        /// detectMoves is ignored, so a moved item comes out as a remove and an insert, never as
        /// NotifyItemMoved.
        /// </summary>
        public static DiffResult CalculateDiff(Callback cb, bool detectMoves)
        {
            int n = cb.OldListSize, m = cb.NewListSize;
            var same = new bool[n, m];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < m; j++)
                    same[i, j] = cb.AreItemsTheSame(i, j);
            // Longest common sequence of same items.
            var lcs = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
                for (int j = m - 1; j >= 0; j--)
                    lcs[i, j] = same[i, j] ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);
            var result = new DiffResult();
            int a = 0, b = 0;
            while (a < n || b < m)
            {
                if (a < n && b < m && same[a, b])
                {
                    if (!cb.AreContentsTheSame(a, b)) result.Operations.Add(("change", b, cb.GetChangePayload(a, b)));
                    a++; b++;
                }
                else if (b < m && (a == n || lcs[a, b + 1] >= lcs[a + 1, b])) result.Operations.Add(("insert", b++, null));
                else { result.Operations.Add(("remove", b, null)); a++; }
            }
            return result;
        }

        public class DiffResult : Java.Lang.Object
        {
            /// <summary>(kind, position in the new list, payload).</summary>
            internal readonly List<(string Kind, int Position, Java.Lang.Object Payload)> Operations = new();

            public void DispatchUpdatesTo(RecyclerView.Adapter adapter)
            {
                adapter.Batch++;
                try
                {
                    foreach (var op in Operations)
                        if (op.Kind == "change") adapter.NotifyItemChanged(op.Position, op.Payload);
                        else if (op.Kind == "insert") adapter.NotifyItemInserted(op.Position);
                        else adapter.NotifyItemRemoved(op.Position);
                }
                finally { adapter.Batch--; }
                // Notifications raised during dispatch rebind nothing, and a single
                // NotifyDataSetChanged rebinds the list once at the end if anything changed.
                if (Operations.Count > 0) adapter.NotifyDataSetChanged();
            }
        }
    }
}
