/*
 * Copies the carrier collection into its own list when made and binds each carrier's name,
 * drawable and Visible flag to a row. Taps become a position and a wanted state and go to the
 * fragment, whose calls to UpdateOnlyList or UpdateAllList change Visible on the list's items and
 * rebind the rows. Because the list is a copy, carriers added to or removed from the collection
 * later never reach the adapter.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The carriers of the settings page, each with a tick for whether it is offered. A tap on the
    /// row or its tick goes to the fragment, which stores it and calls UpdateOnlyList back.
    /// </summary>
    public class SettingsListProviderRecyclerAdapter : RecyclerView.Adapter
    {
        private List<ClaseDeliverDB> mListProviders;
        private RecyclerView mRecyclerView;
        private Activity mActivity;
        private SettingsProviderFragment mFragment;

        public override int ItemCount => mListProviders.Count;

        public SettingsListProviderRecyclerAdapter(FilteredClaseDeliversDBCollection listProviders, RecyclerView recyclerView, Activity activity, SettingsProviderFragment fragment)
        {
            mListProviders = listProviders.ToList();
            mRecyclerView = recyclerView;
            mActivity = activity;
            mFragment = fragment;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var provHolder = holder as SettingsListProviderView;
            ClaseDeliverDB provider = mListProviders[position];
            provHolder.mTxtProvider.Text = provider.NombreProv;
            // The drawable is found by the name in pathImageAndroid; an unknown name gives 0, and
            // the row then shows no image.
            provHolder.mImgProvider.SetImageResource(mActivity.Resources.GetIdentifier(provider.pathImageAndroid, "drawable", mActivity.PackageName));
            provHolder.mChkProvider.Checked = provider.Visible;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_settings_provider_view, parent, false);

            var provHolder = new SettingsListProviderView(v)
            {
                mTxtProvider = v.FindViewById<TextView>(Resource.Id.txtSettingsProvider),
                mImgProvider = v.FindViewById<ImageView>(Resource.Id.imgSettingsProvider),
                mChkProvider = v.FindViewById<CheckBox>(Resource.Id.chkSettingsProvider)
            };

            // The tick has toggled itself when its click arrives; a tap on the row toggles it here.
            provHolder.mChkProvider.Click += (o, e) => SetChecked(provHolder, provHolder.mChkProvider.Checked);
            v.Click += (o, e) => SetChecked(provHolder, !provHolder.mChkProvider.Checked);

            return provHolder;
        }

        private void SetChecked(SettingsListProviderView provHolder, bool showInList)
        {
            // The position is read at tap time, not kept from creation, because a recycled holder
            // shows a different carrier each time; NoPosition comes while the row is being removed
            // or the data awaits a layout, and the tap is then dropped.
            int position = provHolder.AbsoluteAdapterPosition;
            if (position != RecyclerView.NoPosition)
                mFragment.SetChecked(position, showInList);
        }

        /// <summary>Every carrier shown or hidden, as the select-all tick says.</summary>
        public void UpdateAllList(bool showInList)
        {
            foreach (var provider in mListProviders)
                provider.Visible = showInList;
            // Every row is rebound, so each tick is set again from Visible.
            NotifyDataSetChanged();
        }

        public void UpdateOnlyList(int position, bool showInList)
        {
            // Only this row is rebound, which sets its tick from the stored value.
            mListProviders[position].Visible = showInList;
            NotifyItemChanged(position);
        }
    }

    public class SettingsListProviderView : RecyclerView.ViewHolder
    {
        public TextView mTxtProvider { get; set; }
        public ImageView mImgProvider { get; set; }
        public CheckBox mChkProvider { get; set; }

        public SettingsListProviderView(View view) : base(view)
        {
        }
    }
}
