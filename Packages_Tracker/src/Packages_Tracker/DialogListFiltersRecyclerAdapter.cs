/*
 * Binds each filter to a row with text, an image and a radio button. The radio is checked only on
 * the row whose index equals mSelectedItem, which the filter dialog sets. Carrier rows take their
 * look from colours applied to the image, and state rows from a drawable resource.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// Radio rows of filters: a state filter shows its icon, a carrier its colours; the row at
    /// mSelectedItem is checked.
    /// </summary>
    public class DialogListFiltersRecyclerAdapter : RecyclerView.Adapter
    {
        public List<ClaseFilter> mItems;
        /// <summary>
        /// -1 means no row is chosen; the dialog's OK then leaves the filter unchanged.
        /// </summary>
        public int mSelectedItem = -1;
        private Context mContext;

        public override int ItemCount => mItems.Count;

        public DialogListFiltersRecyclerAdapter(List<ClaseFilter> items, Context context)
        {
            mItems = items;
            mContext = context;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var filterHolder = holder as DialogListFilterView;
            ClaseFilter filter = mItems[position];
            filterHolder.mTxtFilter.Text = filter.text;
            filterHolder.mRadFilter.Checked = position == mSelectedItem;
            if (filter.isProvider)
            {
                // Only a background that is a GradientDrawable gets the colours: a fill in the
                // foreground colour and a 12-pixel stroke in the background colour.
                if (filterHolder.mImgFilter.Background is GradientDrawable mDrawable)
                {
                    mDrawable.SetColor((int)filter.foregroundColor);
                    mDrawable.SetStroke(12, filter.backgroundColor);
                }
                // DstOver paints the foreground colour behind whatever the image already shows.
                filterHolder.mImgFilter.SetColorFilter(filter.foregroundColor, PorterDuff.Mode.DstOver);
            }
            else
            {
                filterHolder.mImgFilter.SetImageResource(filter.icon);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated against the parent without attaching it, so the RecyclerView adds the row
            // itself.
            View v = LayoutInflater.From(mContext).Inflate(Resource.Layout.row_filter_view, parent, false);
            return new DialogListFilterView(v)
            {
                mTxtFilter = v.FindViewById<TextView>(Resource.Id.txtFilter),
                mImgFilter = v.FindViewById<ImageView>(Resource.Id.imgFilter),
                mRadFilter = v.FindViewById<RadioButton>(Resource.Id.radFilter)
            };
        }
    }

    public class DialogListFilterView : RecyclerView.ViewHolder
    {
        public TextView mTxtFilter { get; set; }
        public ImageView mImgFilter { get; set; }
        public RadioButton mRadFilter { get; set; }

        public DialogListFilterView(View view) : base(view) { }
    }
}
