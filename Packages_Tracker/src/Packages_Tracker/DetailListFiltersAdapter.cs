/*
 * Presents detail filters as a single-choice radio list. Provider rows show a coloured badge,
 * tracking number, last state and an error notice; other rows show only an icon. The adapter keeps
 * the selected position. A tap on a row or on its radio calls the holder's SetSelected, which
 * raises IsSelectedChanged. The adapter's handler then stores the new position and rebinds both
 * the new and the previous row, so the check moves to the tapped row.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Packages_Tracker
{
    public class DetailListFiltersAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Both fields hold the same selected row index; the constructor and each selection set
        /// them together.
        /// </summary>
        public  int mItemIndex;
        public int mSelectedItem = -1;
        private Context mContext;
        public List<ClaseDetailFilter> mItems;
        public ClaseDetailFilter mSelectedFilter;

        public override int ItemCount => mItems.Count;

        /// <summary>
        /// The caller's index is shifted by one: passing -1 checks row 0, and passing 2 checks row
        /// 3.
        /// </summary>
        public DetailListFiltersAdapter(Context context, List<ClaseDetailFilter> items, int selectedItem)
        {
            mContext = context;
            mItems = items;
            mSelectedItem = selectedItem + 1;
            mItemIndex = selectedItem + 1;
        }
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            var pkHolder = holder as RadioDetailFilterViewHolder;
            pkHolder.mNombreProv.Text = mItems[pkHolder.AdapterPosition].nombreProv;
            pkHolder.mNumSeguimiento.Text = mItems[pkHolder.AdapterPosition].numSeguimiento;
            pkHolder.mLastState.Text = mItems[pkHolder.AdapterPosition].lastEstado;
            // A row's radio is checked only when its position equals mSelectedItem; every other
            // bound row is unchecked.
            pkHolder.mRadio.Checked = mSelectedItem == pkHolder.AdapterPosition;
            pkHolder.mLayoutError.Visibility = mItems[pkHolder.AdapterPosition].isError ? ViewStates.Visible : ViewStates.Gone;

            // Provider rows get the coloured badge and tracking details; any other row gets only
            // its icon.
            if (mItems[pkHolder.AdapterPosition].isProvider)
            {
                var background = pkHolder.mImgProvider.Background;
                // Only a background of exactly GradientDrawable type is recoloured, with the
                // item's foreground as fill and a 16-pixel stroke in its background colour.
                if (background.GetType() == typeof(GradientDrawable))
                {
                    GradientDrawable mDrawable = (GradientDrawable)background;
                    mDrawable.SetColor((int)mItems[pkHolder.AdapterPosition].foregroundColor);
                    mDrawable.SetStroke(16, mItems[pkHolder.AdapterPosition].backgroundColor);
                }
                pkHolder.mImgProvider.SetColorFilter(mItems[pkHolder.AdapterPosition].foregroundColor, PorterDuff.Mode.DstOver);
                pkHolder.mImgProvider.Visibility = ViewStates.Visible;
                pkHolder.mImgIcon.Visibility = ViewStates.Gone;
                pkHolder.mNumSeguimiento.Visibility = ViewStates.Visible;
                // The last-state line is hidden when its text is null or empty.
                pkHolder.mLastState.Visibility = string.IsNullOrEmpty(pkHolder.mLastState.Text) ? ViewStates.Gone : ViewStates.Visible;
            }
            else
            {
                pkHolder.mImgIcon.SetImageResource(mItems[pkHolder.AdapterPosition].icon);
                pkHolder.mImgProvider.Visibility = ViewStates.Gone;
                pkHolder.mImgIcon.Visibility = ViewStates.Visible;
                // Overrides the error visibility set above, so non-provider rows never show the
                // error notice.
                pkHolder.mLayoutError.Visibility = ViewStates.Gone;
                pkHolder.mNumSeguimiento.Visibility = ViewStates.Gone;
                pkHolder.mLastState.Visibility = ViewStates.Gone;
            }


            // Records this row's position as the selection in both fields, then rebinds the new
            // row and the previous one so the old radio clears. Moving from row 2 to row 5
            // notifies 5 and then 2.
            pkHolder.IsSelectedChanged += (object o, EventArgs e) =>
            {
                int previousItem = mSelectedItem;
                mItemIndex =  mSelectedItem = pkHolder.AdapterPosition;
                pkHolder.mRadio.Checked = pkHolder.isSelected;
                NotifyItemChanged(pkHolder.AdapterPosition);
                NotifyItemChanged(previousItem);
            };

            // Tapping either the row body or the radio selects this row through SetSelected.
            pkHolder.mLayout.Click += (object o, EventArgs e) =>
            {
                pkHolder.SetSelected(true);
            };

            pkHolder.mRadio.Click += (object o, EventArgs e) =>
            {
                pkHolder.SetSelected(true);
            };

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new RadioDetailFilterViewHolder(LayoutInflater.From(mContext).
                Inflate(Resource.Layout.detail_filter_item, parent, false));
        }
    }

    /// <summary>
    /// Holds the filter row's views and its own selected flag; SetSelected is the method here that
    /// raises IsSelectedChanged.
    /// </summary>
    public class RadioDetailFilterViewHolder : RecyclerView.ViewHolder
    {
        public ConstraintLayout mLayout;
        public LinearLayout mLayoutError;
        public RadioButton mRadio;
        public TextView mNombreProv;
        public TextView mNumSeguimiento;
        public TextView mLastState;
        public ImageView mImgIcon;
        public ImageView mImgProvider;
        public bool isSelected;

        public event EventHandler IsSelectedChanged;

        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }

        public RadioDetailFilterViewHolder(View inflate) : base(inflate)
        {
            mLayout = inflate.FindViewById<ConstraintLayout>(Resource.Id.currentLayout);
            mLayoutError = inflate.FindViewById<LinearLayout>(Resource.Id.txt_no_info);
            mNombreProv = inflate.FindViewById<TextView>(Resource.Id.txt_detail_filter_nombre);
            mNumSeguimiento = inflate.FindViewById<TextView>(Resource.Id.txt_detail_filter_num_seg);
            mLastState = inflate.FindViewById<TextView>(Resource.Id.txt_detail_filter_lst_state);
            mRadio = inflate.FindViewById<RadioButton>(Resource.Id.radio_detail_filter);
            mImgIcon = inflate.FindViewById<ImageView>(Resource.Id.img_detail_filter_icon);
            mImgProvider = inflate.FindViewById<ImageView>(Resource.Id.img_detail_filter);
            isSelected = false;
        }

        /// <summary>
        /// Updates the flag and the radio before raising the event, so the adapter's handler sees
        /// the new state.
        /// </summary>
        public void SetSelected(bool isSelected)
        {
            this.isSelected = isSelected;
            mRadio.Checked = isSelected;
            OnIsSelectedChanged(EventArgs.Empty);
        }
    }
}
