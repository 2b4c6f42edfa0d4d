/*
 * Shows the packages being added as an editable list of provider rows, each with the provider
 * image, name, tracking number and a delete button. Tapping a row opens a DialogAddPackage bound
 * to that row's holder. When SetDeliver is called on a holder, its DeliverChanged event makes the
 * adapter copy the new deliver into the list and redraw the row. Adding or removing builds a new
 * list, diffs it against the current one, and passes it to the activity through SetList so both
 * work on the same list. Holders remember the handlers they carry, so rebinding replaces those
 * handlers rather than stacking them.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using AlertDialog = Android.App.AlertDialog;
using AndroidX.Fragment.App;
using Android;
using Android.Views;
using Android.Widget;
using Classes;

namespace Packages_Tracker
{
    public class AddProviderRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// AddItem and RemoveItem replace this list instead of changing it, so the diff can compare
        /// the old and new lists; edits coming from a holder write into its entries in place.
        /// </summary>
        private List<ClaseDeliverHolder> mListDelivers;
        private RecyclerView mRecyclerView;
        private Context mContext;
        private AddPackageActivity mActivity;

        public override int ItemCount => mListDelivers.Count;

        public AddProviderRecyclerAdapter(List<ClaseDeliverHolder> listDelivers, RecyclerView recyclerView,
            Context context, AddPackageActivity activity)
        {
            mListDelivers = listDelivers;
            mRecyclerView = recyclerView;
            mContext = context;
            mActivity = activity;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var pkHolder = holder as AddProviderView;
            // The passed position is replaced by the holder's absolute position in the adapter.
            position = pkHolder.AbsoluteAdapterPosition;

            // These are declared before the lambdas so the delete handler can capture the
            // variables. deliverChangedHandler is assigned further down, before any click can run
            // the delete handler.
            EventHandler btnDeleteHandler = null;
            EventHandler deliverChangedHandler = null;

            // Opens the add-package dialog with this row's holder, so the dialog works on this
            // row.
            EventHandler btnAddProviderHandler = (object sender, EventArgs args) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = ((AndroidX.Fragment.App.FragmentActivity)mActivity).SupportFragmentManager;
                DialogAddPackage dialogAddPackage = new DialogAddPackage(mActivity, pkHolder);
                dialogAddPackage.Show(fragmentManager, "add_packages");
            };

            // Each bind first detaches the handler stored by this holder's previous bind, so a
            // recycled row keeps one click handler of each kind instead of gaining another on
            // every bind.
            if (pkHolder.boundAddProviderHandler != null)
                pkHolder.mAddProviderView.Click -= pkHolder.boundAddProviderHandler;
            pkHolder.boundAddProviderHandler = btnAddProviderHandler;
            pkHolder.mAddProviderView.Click += btnAddProviderHandler;

            pkHolder.deliver = mListDelivers[position].deliver;
            // GetIdentifier looks up the drawable by its name at run time and returns 0 when no
            // drawable has that name.
            int ResID = mContext.Resources.GetIdentifier(pkHolder.deliver.pathImageAndroid, "drawable", mContext.PackageName);
            pkHolder.mImgProvider.SetImageResource(ResID);
            pkHolder.mTxtProvider.Text = mListDelivers[position].deliver.nombreProv;
            pkHolder.mTxtNumSeg.Text = mListDelivers[position].deliver.numSeguimiento;

            // Detaches all three handlers from this holder, then removes the row at the holder's
            // current position, which can differ from the bind-time position after earlier
            // removals.
            btnDeleteHandler = (object o, EventArgs e) =>
            {
                pkHolder.mAddProviderView.Click -= btnAddProviderHandler;
                pkHolder.DeliverChanged -= deliverChangedHandler;
                pkHolder.mBtnDelete.Click -= btnDeleteHandler;

                RemoveItem(pkHolder.AbsoluteAdapterPosition);
            };

            if (pkHolder.boundDeleteHandler != null)
                pkHolder.mBtnDelete.Click -= pkHolder.boundDeleteHandler;
            pkHolder.boundDeleteHandler = btnDeleteHandler;
            pkHolder.mBtnDelete.Click += btnDeleteHandler;

            // Runs when the holder raises DeliverChanged. It stores the holder's deliver at the
            // row's current position, refreshes the row's image and texts, and calls
            // NotifyItemChanged so the list rebinds the row.
            deliverChangedHandler = (object o, EventArgs e) =>
            {
                int pos = pkHolder.AbsoluteAdapterPosition;
                mListDelivers[pos].deliver = pkHolder.deliver;
                mListDelivers[pos].deliver.InsertData(pkHolder.deliver.nombre, pkHolder.deliver.numSeguimiento,
                    pkHolder.deliver.codPostal, pkHolder.deliver.timeStart, pkHolder.deliver.codeCountry,
                    pkHolder.deliver.phoneNumber, pkHolder.deliver.nameInitial, pkHolder.deliver.houseNumber,
                    pkHolder.deliver.userService, pkHolder.deliver.cultureService, pkHolder.deliver.orderNumberService);
                int ResID = mContext.Resources.GetIdentifier(mListDelivers[pos].deliver.pathImageAndroid, "drawable", mContext.PackageName);
                pkHolder.mImgProvider.SetImageResource(ResID);
                pkHolder.mTxtProvider.Text = mListDelivers[pos].deliver.nombreProv;
                pkHolder.mTxtNumSeg.Text = mListDelivers[pos].deliver.numSeguimiento;

                NotifyItemChanged(pos);
            };

            if (pkHolder.boundDeliverChangedHandler != null)
                pkHolder.DeliverChanged -= pkHolder.boundDeliverChangedHandler;
            pkHolder.boundDeliverChangedHandler = deliverChangedHandler;
            pkHolder.DeliverChanged += deliverChangedHandler;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_add_provider_view, parent, false);

            ImageView mImgProvider = v.FindViewById<ImageView>(Resource.Id.ImgProvider);
            ImageButton mBtnDelete = v.FindViewById<ImageButton>(Resource.Id.BtnDelete);
            TextView mTxtNumSeg = v.FindViewById<TextView>(Resource.Id.TxtNumSeg);
            TextView mTxtProvider = v.FindViewById<TextView>(Resource.Id.TxtProvider);

            AddProviderView pkHolder = new AddProviderView(v)
            {
                mTxtProvider = mTxtProvider,
                mTxtNumSeg = mTxtNumSeg,
                mImgProvider = mImgProvider,
                mBtnDelete = mBtnDelete
            };

            return pkHolder;
        }

        public void UpdateList(List<ClaseDeliverHolder> newList)
        {
            // The diff compares the current list with the new one before the field is swapped. The
            // field must hold the new list before DispatchUpdatesTo, so that rebinds read the new
            // entries.
            var diffCallback = new NewParsersDiffCallback(mListDelivers, newList);
            var diffResult = DiffUtil.CalculateDiff(diffCallback);

            mListDelivers = newList;
            diffResult.DispatchUpdatesTo(this);
        }

        public void AddItem(ClaseDeliverHolder deliver)
        {
            // Copies the list so the old list stays unchanged for the diff in UpdateList.
            List<ClaseDeliverHolder> newList = new List<ClaseDeliverHolder>(mListDelivers);
            newList.Add(deliver);
            UpdateList(newList);
            // Passes the adapter's new list to the activity, so both hold the same entries.
            mActivity.SetList(mListDelivers);
        }

        public void RemoveItem(int position)
        {
            // -1 is RecyclerView's no-position value, returned for a holder that is no longer in
            // the adapter; such a removal is ignored.
            if (position == -1)
            {
                return;
            }
            List<ClaseDeliverHolder> newList = new List<ClaseDeliverHolder>(mListDelivers);
            newList.RemoveAt(position);
            UpdateList(newList);
            mActivity.SetList(mListDelivers);
        }

        public override long GetItemId(int position)
        {
            // The row id is the deliver's pid.
            return mListDelivers[position].deliver.pid;
        }
    }

    /// <summary>
    /// Holds the row's views, the deliver the row shows and the handlers currently attached to it,
    /// so the next bind can detach them.
    /// </summary>
    public class AddProviderView : RecyclerView.ViewHolder
    {
        public Android.Views.View mAddProviderView { get; set; }
        public ClaseDeliverParser deliver { get; set; }
        public ImageView mImgProvider { get; set; }
        public TextView mTxtNumSeg { get; set; }
        public TextView mTxtProvider { get; set; }
        public ImageButton mBtnDelete { get; set; }

        public event EventHandler DeliverChanged;

        public EventHandler boundAddProviderHandler;
        public EventHandler boundDeleteHandler;
        public EventHandler boundDeliverChangedHandler;

        /// <summary>
        /// Stores the new deliver before raising DeliverChanged, so subscribers read the updated
        /// value.
        /// </summary>
        public void SetDeliver(ClaseDeliverParser deliver)
        {
            this.deliver = deliver;
            OnDeliverChanged(EventArgs.Empty);
        }

        protected virtual void OnDeliverChanged(EventArgs e)
        {
            DeliverChanged?.Invoke(this, e);
        }

        public AddProviderView(Android.Views.View view) : base(view)
        {
            mAddProviderView = view;
        }
    }
}
