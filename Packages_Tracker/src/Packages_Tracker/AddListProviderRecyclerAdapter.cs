/*
 * Shows delivery providers in a RecyclerView, one row per provider with its name, a logo drawable
 * looked up by name, a "new" label, and small icons for providers flagged Captcha or OnlyWeb. Each
 * constructor copies its source into a private list. OnCreateViewHolder inflates a row and stores
 * its views in a ProviderView, and OnBindViewHolder fills them for a position. The list is
 * replaced in one of two ways: RefreshProviders reloads every row and resizes the RecyclerView to
 * the row count, while UpdateList hands the old and new lists to DiffUtil so only changed rows are
 * redrawn.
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
using Android.Content;
using AndroidX.AppCompat.Widget;
using Android.Graphics;
using Android.Webkit;
using Google.Android.Material.Dialog;
using Android.Util;
using Android.Animation;
using Android.Icu.Util;

namespace Packages_Tracker
{
    public class AddListProviderRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Source for ItemCount, binding, GetItemId and GetItem; positions must stay within its
        /// current contents.
        /// </summary>
        List<ClaseDeliverDB> mListProviders;
        private RecyclerView mRecyclerView;
        private Context mContext;
        public override int ItemCount => mListProviders.Count;
        private int recyclerViewHeight;


        public AddListProviderRecyclerAdapter(FilteredClaseDeliversDBCollection listProviders, RecyclerView recyclerView, Context context)
        {
            mListProviders = listProviders.ToList();
            recyclerViewHeight = 0;
            this.mRecyclerView = recyclerView;
            this.mContext = context;
        }

        /// <summary>
        /// Copies the given list, so later changes the caller makes to it do not reach the adapter.
        /// </summary>
        public AddListProviderRecyclerAdapter(List<ClaseDeliverDB> listProviders, RecyclerView recyclerView, Context context)
        {
            mListProviders = new List<ClaseDeliverDB>(listProviders);
            recyclerViewHeight = 0;
            this.mRecyclerView = recyclerView;
            this.mContext = context;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ProviderView vHolder = holder as ProviderView;
            var list = mListProviders[position];
            // Removing the handler before adding it keeps exactly one click handler per row view,
            // because a recycled holder is bound many times.
            vHolder.mProviderView.Click -= MProviderView_Click;
            vHolder.mProviderView.Click += MProviderView_Click;
            vHolder.mTxtProvider.Text = list.NombreProv;
            // GetIdentifier finds a drawable in this app's package by the name stored in
            // pathImageAndroid, and yields 0 when no drawable has that name.
            var rid = mContext.Resources.GetIdentifier(list.pathImageAndroid, "drawable", mContext.PackageName);
            vHolder.mImgProvider.SetImageResource(rid);
            vHolder.mTxtNewProvider.Visibility = list.isNewVisibility;
            // The not-updated icon and the keyboard icon both follow the same Captcha flag, so
            // they always appear and hide together.
            vHolder.mImgNotUpdate.Visibility = list.Captcha ? ViewStates.Visible : ViewStates.Gone;
            vHolder.mImgKeyboard.Visibility = list.Captcha ? ViewStates.Visible : ViewStates.Gone;
            vHolder.mImgOnlyWeb.Visibility = list.OnlyWeb ? ViewStates.Visible : ViewStates.Gone;
        }

        public override long GetItemId(int position)
        {
            // The provider's Id becomes the row id, widened to long.
            return mListProviders[position].Id;
        }

        public object GetItem(int position)
        {
            return mListProviders[position];
        }

        void MProviderView_Click(object sender, EventArgs e)
        {
            var position = mRecyclerView.GetChildAdapterPosition((View)sender);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_list_proveedor, parent, false);
            TextView txtProvider = itemView.FindViewById<TextView>(Resource.Id.txtDeliver);
            TextView txtNewProvider = itemView.FindViewById<TextView>(Resource.Id.txtNewProvider);
            ImageView imgProvider = itemView.FindViewById<ImageView>(Resource.Id.imgDeliver);
            ImageView imgNotAutoUpdate = itemView.FindViewById<ImageView>(Resource.Id.imgNotUpdate);
            ImageView imgKeyboardOcr = itemView.FindViewById<ImageView>(Resource.Id.imgKeyboard);
            ImageView imgOnlyWeb = itemView.FindViewById<ImageView>(Resource.Id.imgOnlyWeb);

            return new ProviderView(itemView) { mTxtProvider = txtProvider, mTxtNewProvider = txtNewProvider, mImgProvider = imgProvider, mImgNotUpdate = imgNotAutoUpdate, mImgKeyboard = imgKeyboardOcr, mImgOnlyWeb = imgOnlyWeb};
        }

        public void RefreshProviders(List<ClaseDeliverDB> listProviders)
        {
            mListProviders.Clear();
            // The replacement is a fresh copy of the argument, so the caller keeps ownership of
            // its own list.
            mListProviders = new List<ClaseDeliverDB>(listProviders);

            // Every row is rebound here; unlike UpdateList, no per-item change is worked out.
            NotifyDataSetChanged();

            var layoutParams = mRecyclerView.LayoutParameters;
            // Fixes the RecyclerView height in pixels at 133 per provider, so it grows with the
            // list: 4 providers give 532, and an empty list gives 0.
            layoutParams.Height = mListProviders.Count * 133;
            mRecyclerView.LayoutParameters = layoutParams;
            mRecyclerView.RequestLayout();
        }

        public void UpdateList(List<ClaseDeliverDB> newList)
        {
            // The diff runs before the field is swapped and detects moves. The new list is kept by
            // reference, not copied, so later edits to it by the caller change what the adapter
            // reads.
            var diffResult = DiffUtil.CalculateDiff(new SettingsListProvidersDiffCallback(mListProviders, newList), true);
            mListProviders = newList;
            diffResult.DispatchUpdatesTo(this);
        }

        private ValueAnimator SlideAnimator(View view, int start, int end)
        {
            ValueAnimator animator;

            if (start != end)
            {
                animator = ValueAnimator.OfInt(start, end);
                animator.SetDuration(0);

                animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
                {
                    int value = (int)animator.AnimatedValue;

                    var layoutParams = view.LayoutParameters;
                    layoutParams.Height = value;
                    view.LayoutParameters = layoutParams;
                    view.RequestLayout();
                    recyclerViewHeight = value;
                };
                return animator;
            }
            else
                return null;
        }

    }

    public class ProviderView : RecyclerView.ViewHolder
    {
        /// <summary>
        /// The whole inflated row, used as the click target in OnBindViewHolder.
        /// </summary>
        public View mProviderView { set; get; }
        public TextView mTxtProvider { set;get; }
        public TextView mTxtNewProvider { set; get; }

        public ImageView mImgProvider { set; get; }

        public ImageView mImgNotUpdate { set;get; }

        public ImageView mImgKeyboard { set;get; }

        public ImageView mImgOnlyWeb { set; get; }

        public ProviderView(View view) : base(view)
        {
            mProviderView = view;
        }
    }
}
