/*
 * Binds the main list's packages to rows. MainListRecyclerAdapter holds the current list and fills
 * one MainListViewHolder per visible row from one package, taking the fonts, the number's
 * visibility and the bold rule from App.settings and the marks from the package's own show values.
 * MainActivity reads packages back by position through GetItem, and UpdateList swaps the whole
 * list. A row's selected look comes from MainActivity's multi-select state, which
 * MainActivity.MultiSelect pushes to the rows with NotifyDataSetChanged.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The rows of the main list: each package's name, carrier, current state and its date, with
    /// marks for updated, updating, error, delivered and archived.
    /// </summary>
    public class MainListRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Replaced whole by UpdateList, never edited here; GetItem and OnBindViewHolder index
        /// whichever list is current at the time of the call.
        /// </summary>
        private List<ClaseDeliverTracker> mList;
        private readonly RecyclerView mRecyclerView;
        private readonly MainActivity mActivity;

        public override int ItemCount => mList.Count;

        public MainListRecyclerAdapter(List<ClaseDeliverTracker> list, RecyclerView recyclerView, MainActivity activity)
        {
            mList = list;
            mRecyclerView = recyclerView;
            mActivity = activity;
        }

        public ClaseDeliverTracker GetItem(int position) => mList[position];

        /// <summary>
        /// The row id is the package's pid, widened to long.
        /// </summary>
        public override long GetItemId(int position) => mList[position].pid;

        /// <summary>Shows a new list of packages.</summary>
        public void UpdateList(List<ClaseDeliverTracker> list)
        {
            mList = list;
            // Every row is rebound, because the old and new lists are not compared.
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself; passing the
            // parent still lets the row's XML layout parameters apply.
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_main_list_view, parent, false);
            return new MainListViewHolder(v);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var row = (MainListViewHolder)holder;
            ClaseDeliverTracker deliver = mList[position];

            // Holders are reused for other packages, so every view is set on each bind; a value
            // left unset would show the previous package's data.
            row.mTxtNombre.Text = deliver.nombreLong;
            row.mTxtNumSeg.Text = deliver.numSeguimiento;
            // Gone rather than Invisible, so a hidden number frees its space in the row.
            row.mTxtNumSeg.Visibility = App.settings.listElementNumSegVisible ? ViewStates.Visible : ViewStates.Gone;
            row.mTxtProv.Text = deliver.nombreProv;
            row.mTxtEstado.Text = deliver.estadoActual;
            row.mTxtFecha.Text = deliver.timeLastTimeEstadoActualString;
            // While the setting is on, a package whose update brought states it has not been
            // opened for since shows its name in bold.
            row.mTxtNombre.Typeface = App.settings.showUpdatedItems && deliver.isUpdated && !deliver.isOpened ? App.mFontBold : App.mFont;
            // Reset on each bind, since a recycled row may come from a layout where a bold font
            // was set on a view.
            row.mTxtEstado.Typeface = App.mFont;

            // GetIdentifier gives 0 when no drawable has the carrier's name.
            row.mImgProvider.SetImageResource(mActivity.Resources.GetIdentifier(deliver.pathImageSmall, "drawable", mActivity.PackageName));

            // The package carries these three as ready ViewStates values; only the archived mark
            // is derived here from a bool.
            row.mPrgUpdating.Visibility = deliver.showUpdating;
            row.mImgError.Visibility = deliver.showError;
            row.mImgCompleted.Visibility = deliver.showCompleted;
            row.mImgArchived.Visibility = deliver.isArchived ? ViewStates.Visible : ViewStates.Gone;
            // A row counts as selected only while multi-select is on, so ending the selection
            // clears every row's look even before the list is emptied.
            row.ItemView.Selected = mActivity.isMultiSelect && mActivity.IsSelected(deliver);
        }
    }

    /// <summary>
    /// Holds each row's views, looked up once when the row is inflated, so binding does no view
    /// searches.
    /// </summary>
    public class MainListViewHolder : RecyclerView.ViewHolder
    {
        public TextView mTxtNombre, mTxtNumSeg, mTxtProv, mTxtEstado, mTxtFecha;
        public ImageView mImgProvider, mImgError, mImgCompleted, mImgArchived;
        public ProgressBar mPrgUpdating;

        public MainListViewHolder(View itemView) : base(itemView)
        {
            mTxtNombre = itemView.FindViewById<TextView>(Resource.Id.mainListTxtNombre);
            mTxtNumSeg = itemView.FindViewById<TextView>(Resource.Id.mainListTxtNumSeg);
            mTxtProv = itemView.FindViewById<TextView>(Resource.Id.mainListTxtProv);
            mTxtEstado = itemView.FindViewById<TextView>(Resource.Id.mainListTxtEstado);
            mTxtFecha = itemView.FindViewById<TextView>(Resource.Id.mainListTxtFecha);
            mImgProvider = itemView.FindViewById<ImageView>(Resource.Id.mainListImgProvider);
            mImgError = itemView.FindViewById<ImageView>(Resource.Id.mainListImgError);
            mImgCompleted = itemView.FindViewById<ImageView>(Resource.Id.mainListImgCompleted);
            mImgArchived = itemView.FindViewById<ImageView>(Resource.Id.mainListImgArchived);
            mPrgUpdating = itemView.FindViewById<ProgressBar>(Resource.Id.mainListPrgUpdating);
        }
    }
}
