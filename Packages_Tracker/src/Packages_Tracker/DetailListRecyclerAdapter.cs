/*
 * Shows tracking events grouped under a date header, and each group's events appear in a nested
 * list driven by DetailListStateRecyclerAdapter. For each bound group it counts the events in the
 * earlier groups. It hands that offset to both the nested adapter and a
 * DetailListOnItemClickListener, so a tap inside a group maps to its place in the flat event list.
 * The listener is built for whichever activity the constructor received, the package detail screen
 * or the main screen. The group list is replaced either wholesale through RefreshEvents or by a
 * diff through UpdateList.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using AndroidX.Fragment.App;
using Android.Transitions;
using Android.Views;
using Android.Widget;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using Classes;

namespace Packages_Tracker
{
    public class DetailListRecyclerAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// The date groups; each group's Items fill one row's nested list.
        /// </summary>
        private List<EstadosCategory> mListEstados;
        private RecyclerView mRecyclerView;
        private Context mContext;
        private DetailListStateRecyclerAdapter mAdapter;
        private PackageDetailActivity mPDActivity;
        private MainActivity mMainActivity;
        /// <summary>
        /// Shared across binds and recomputed for each row, so it holds the offset of the row bound
        /// most recently.
        /// </summary>
        private int mActualEstadosCount;

        public override int ItemCount => mListEstados.Count;

        /// <summary>
        /// This constructor leaves the RecyclerView, the context and both activities unset.
        /// </summary>
        public DetailListRecyclerAdapter()
        {
            mListEstados = new List<EstadosCategory>();
        }

        /// <summary>
        /// Only one of the two activity fields is set. OnBindViewHolder uses mPDActivity when it is
        /// set and mMainActivity otherwise.
        /// </summary>
        public DetailListRecyclerAdapter(List<EstadosCategory> listEstados, RecyclerView recyclerView, Context context, PackageDetailActivity activity)
        {
            mListEstados = listEstados;
            mRecyclerView = recyclerView;
            mContext = context;
            mPDActivity = activity;
            mActualEstadosCount = 0;
        }

        public DetailListRecyclerAdapter(List<EstadosCategory> listEstados, RecyclerView recyclerView, Context context, MainActivity activity)
        {
            mListEstados = listEstados;
            mRecyclerView = recyclerView;
            mContext = context;
            mMainActivity = activity;
            mActualEstadosCount = 0;
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var stateHolder = holder as ListStateView;
            EstadosCategory estadoCategoria = mListEstados[position];
            // The group's offset is the number of events in the groups before it, in whatever order
            // the rows are bound.
            mActualEstadosCount = mListEstados.Take(position).Sum(c => c.Items.Count);
            stateHolder.mListStateView.Click += MListStateView_Click;
            stateHolder.mTxtFecha.Text = estadoCategoria.Key;
            stateHolder.mLstEstados.SetLayoutManager(new LinearLayoutManager(stateHolder.mLstEstados.Context));
            // Nested scrolling is turned off, so the outer list scrolls instead of the inner one.
            stateHolder.mLstEstados.NestedScrollingEnabled = false;
            // A recycled row drops the listener of its last bind, so a tap uses only this group's offset.
            stateHolder.mLstEstados.RemoveOnItemTouchListener(stateHolder.mItemTouchListener);
            if (mPDActivity != null)
            {
                stateHolder.mLstEstados.AddOnItemTouchListener(stateHolder.mItemTouchListener = new DetailListItemClickListener(mContext,
                mRecyclerView, new DetailListOnItemClickListener(mPDActivity, mActualEstadosCount)));
            }
            else
            {
                stateHolder.mLstEstados.AddOnItemTouchListener(stateHolder.mItemTouchListener = new DetailListItemClickListener(mContext,
                mRecyclerView, new DetailListOnItemClickListener(mMainActivity, mActualEstadosCount)));
            }

            // mActualEstadosCount is the number of events in the groups before this one, so
            // the nested adapter and the click listener get the group's offset in the flat event
            // list. With groups of 3 and 2 events, the second group starts at 3.
            mAdapter = new DetailListStateRecyclerAdapter
            (estadoCategoria.Items, stateHolder.mLstEstados, stateHolder.mLstEstados.Context, mActualEstadosCount);
            // A new nested adapter is created on every bind; mAdapter keeps only the most recent
            // one.
            stateHolder.mLstEstados.SetAdapter(mAdapter);
        }

        private void MListStateView_Click(object? sender, EventArgs e)
        {
            int position = mRecyclerView.GetChildAdapterPosition((View)sender);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_state_main_view, parent, false);

            TextView mTxtFecha = v.FindViewById<TextView>(Resource.Id.fecha);
            RecyclerView mLstEstados = v.FindViewById<RecyclerView>(Resource.Id.rvListStates);

            ListStateView stateHolder = new ListStateView(v)
            {
                mTxtFecha = mTxtFecha,
                mLstEstados = mLstEstados
            };

            return stateHolder;
        }

        /// <summary>
        /// Clear empties the list object the adapter held before the field takes the new list,
        /// which also empties that object for any caller still holding it.
        /// </summary>
        public void RefreshEvents(List<EstadosCategory> estados)
        {
            mListEstados.Clear();
            mListEstados = estados;
            NotifyDataSetChanged();
        }

        public void UpdateList(List<EstadosCategory> newList)
        {
            // The update is applied only while the list is idle and not in a layout pass;
            // otherwise the new list is not applied and the old groups stay shown.
            if (!mRecyclerView.IsComputingLayout && mRecyclerView.ScrollState == RecyclerView.ScrollStateIdle)
            {
                var diffCallback = new ClaseEstadosCategoryDiffCallback(mListEstados, newList);
                // Move detection is on, so reordered groups are dispatched as moves.
                var diffResult = DiffUtil.CalculateDiff(diffCallback, true);

                mListEstados = newList;
                diffResult.DispatchUpdatesTo(this);
            }
        }
    }

    public class ListStateView : RecyclerView.ViewHolder
    {
        public Android.Views.View mListStateView { get; set; }
        public TextView mTxtFecha { get; set; }
        public RecyclerView mLstEstados { get; set; }
        /// <summary>
        /// Kept so the next bind of this holder can remove the listener it added.
        /// </summary>
        public RecyclerView.IOnItemTouchListener mItemTouchListener { get; set; }

        public ListStateView(Android.Views.View view) : base(view)
        {
            mListStateView = view;
        }
    }
}
