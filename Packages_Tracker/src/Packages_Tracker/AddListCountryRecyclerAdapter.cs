/*
 * Shows a list of countries in a RecyclerView, one row per country with its name. The constructor
 * copies the filtered collection into the adapter's own list. OnCreateViewHolder inflates a row
 * and keeps its views in a CountryView holder, and OnBindViewHolder writes the country name for
 * each position. UpdateList swaps in a new list and lets DiffUtil work out which rows changed.
 */
using AndroidX.RecyclerView.Widget;
using Classes;
using Google.Android.Material.TextField;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Android;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using Android.Webkit;
using Google.Android.Material.Dialog;
using Google.Android.Material.Button;
using Android.Content;
using Android.OS;
using Google.Android.Material.Snackbar;
using Android.Service.Autofill;
using Google.Android.Material.LinearLayout;
using AndroidX.CardView.Widget;
using Android.Graphics.Drawables;

namespace Packages_Tracker
{
    public class AddListCountryRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Backing list for every position and for ItemCount. After construction it is a copy of
        /// the given collection, but after UpdateList it is the very list the caller passed in.
        /// </summary>
        List<ClaseCountry> mListCountries;
        private RecyclerView mRecyclerView;
        private Context mContext;
        public override int ItemCount => mListCountries.Count;

        public AddListCountryRecyclerAdapter(FilteredClaseCountryCollection listCountries, RecyclerView recyclerView, Context context)
        {
            mListCountries = listCountries.ToList();
            this.mRecyclerView = recyclerView;
            this.mContext = context;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast gives null for any holder type other than CountryView; this adapter creates
            // only CountryView holders.
            CountryView vHolder = holder as CountryView;
            var list = mListCountries[position];
            vHolder.mCountryView.Click += MCountryView_Click;
            vHolder.mTxtCountry.Text = list.name;
        }

        void MCountryView_Click(object sender, EventArgs e)
        {
            var position = mRecyclerView.GetChildAdapterPosition((View)sender);
        }

        public object GetItem(int position)
        {
            return mListCountries[position];
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_list_country, parent, false);
            LinearLayout BtnCountrySelect = itemView.FindViewById<LinearLayout>(Resource.Id.btnCountrySelect);
            TextView txtCountry = itemView.FindViewById<TextView>(Resource.Id.txtCountry);

            // The found views are handed to the holder, so binding never has to search the row
            // again.
            return new CountryView(itemView) { mBtnCountrySelect = BtnCountrySelect ,mTxtCountry = txtCountry};
        }

        public void UpdateList(List<ClaseCountry> newList)
        {
            // The diff is computed against the old list before the field is replaced, with move
            // detection on. Dispatching after the swap means rebound rows read the new list.
            var diffResult = DiffUtil.CalculateDiff(new SettingsListCountriesDiffCallback(mListCountries, newList), true);
            mListCountries = newList;
            diffResult.DispatchUpdatesTo(this);
        }

    }

    public class CountryView : RecyclerView.ViewHolder
    {
        /// <summary>
        /// The whole inflated row, which the bind step uses as the click target.
        /// </summary>
        public View mCountryView { set; get; }
        public TextView mTxtCountry { set;get; }
        public LinearLayout mBtnCountrySelect { set; get; }

        public CountryView(View view) : base(view)
        {
            mCountryView = view;
        }
    }
}
