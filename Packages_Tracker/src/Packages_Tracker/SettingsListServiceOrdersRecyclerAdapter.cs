/*
 * Shows a plain list of order-number strings, one text view per row. The public list is replaced
 * whole by its owner, which reports the changes itself; the adapter never notifies on its own.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// The orders imported from one shop, a row per order number.
    /// </summary>
    public class SettingsListServiceOrdersRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Swapping this list without a matching notification leaves ItemCount and the shown rows
        /// out of step.
        /// </summary>
        public List<string> mListOrders;

        public override int ItemCount => mListOrders.Count;

        public SettingsListServiceOrdersRecyclerAdapter(List<string> listOrders)
        {
            mListOrders = listOrders;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((SettingsListServiceOrdersView)holder).mTxtOrder.Text = mListOrders[position];
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_service_order_view, parent, false);

            return new SettingsListServiceOrdersView(v)
            {
                mTxtOrder = v.FindViewById<TextView>(Resource.Id.txtServiceOrder)
            };
        }
    }

    public class SettingsListServiceOrdersView : RecyclerView.ViewHolder
    {
        public TextView mTxtOrder { get; set; }

        public SettingsListServiceOrdersView(View view) : base(view)
        {
        }
    }
}
