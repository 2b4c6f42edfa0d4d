/*
 * Lists packages in a dialog, each row showing the package name, tracking number and small
 * provider image. The constructor turns the given collection into a list with ToList, passing
 * useSettingsFilter, which is true by default. Rows are created from one layout, and binding fills
 * them by position from that list.
 */
using System;
using System.Runtime;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Classes;
using AlertDialog = Android.App.AlertDialog;

namespace Packages_Tracker
{
    public class DialogListPackageRecyclerAdapter : RecyclerView.Adapter
    {
        private List<ClaseDeliverTracker> mListProviders;
        private RecyclerView mRecyclerView;
        private Context mContext;

        public override int ItemCount => mListProviders.Count;

        /// <summary>
        /// The rows come from the list returned by ToList here, not from the collection itself.
        /// </summary>
        public DialogListPackageRecyclerAdapter(FilteredClaseDeliverCollection listProviders, RecyclerView recyclerView,
            Context context, bool useSettingsFilter = true)
        {
            mListProviders = listProviders.ToList(useSettingsFilter);
            mRecyclerView = recyclerView;
            mContext = context;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var pkHolder = holder as DialogListPackageView;
            ClaseDeliverTracker providerView = mListProviders[position];
            // Detaching before attaching means a recycled row keeps a single click handler. The
            // same method on the same adapter compares equal, so the removal matches the earlier
            // subscription.
            pkHolder.mProviderView.Click -= MProviderView_Click;
            pkHolder.mProviderView.Click += MProviderView_Click;
            pkHolder.mTxtPackageName.Text = providerView.nombre;
            pkHolder.mTxtPackageNumSeg.Text = providerView.numSeguimiento;
            // The image is looked up by drawable name at run time and resolves to 0 when no
            // drawable has that name.
            int ResID = mContext.Resources.GetIdentifier(providerView.pathImageSmall, "drawable", mContext.PackageName);
            pkHolder.mImgProvider.SetImageResource(ResID);
        }

        /// <summary>
        /// Returns the entry as object, so callers cast it back to ClaseDeliverTracker.
        /// </summary>
        public object GetItem(int position)
        {
            return mListProviders[position];
        }

        private void MProviderView_Click(object? sender, EventArgs e)
        {
            int position = mRecyclerView.GetChildAdapterPosition((Android.Views.View)sender);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            Android.Views.View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_provider_package_view, parent, false);

            TextView mTxtPackageName = v.FindViewById<TextView>(Resource.Id.pkgTxtNombre);
            TextView mTxtPackageNumSeg = v.FindViewById<TextView>(Resource.Id.pkgTxtNumSeg);
            ImageView mImgProvider = v.FindViewById<ImageView>(Resource.Id.ImgProvider);

            DialogListPackageView pkHolder = new DialogListPackageView(v)
            {
                mTxtPackageName = mTxtPackageName,
                mTxtPackageNumSeg = mTxtPackageNumSeg,
                mImgProvider = mImgProvider
            };

            return pkHolder;
        }
    }

    /// <summary>
    /// Holds the row's root view and its name, tracking-number and image views.
    /// </summary>
    public class DialogListPackageView : RecyclerView.ViewHolder
    {
        public Android.Views.View mProviderView { get; set; }
        public TextView mTxtPackageName { get; set; }
        public TextView mTxtPackageNumSeg { get; set; }
        public ImageView mImgProvider { get; set; }

        public DialogListPackageView(Android.Views.View view) : base(view)
        {
            mProviderView = view;
        }
    }
}
