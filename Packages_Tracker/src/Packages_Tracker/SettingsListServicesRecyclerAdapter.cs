/*
 * Binds the connected shop accounts to rows that show the shop, an optional culture in brackets
 * and the user, and wires each row's button to the fragment's Logout for the account now at that
 * row. The list is public so the fragment can swap it before dispatching its diff updates.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The connected shop accounts, each row with its shop, its user and a disconnect button.
    /// </summary>
    public class SettingsListServicesRecyclerAdapter : RecyclerView.Adapter
    {
        public List<DeliversServicesDB> mListServices;
        private readonly SettingsServicesFragment mFragment;

        public override int ItemCount => mListServices.Count;

        public SettingsListServicesRecyclerAdapter(List<DeliversServicesDB> listServices, SettingsServicesFragment fragment)
        {
            mListServices = listServices;
            mFragment = fragment;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var serviceHolder = holder as SettingsListServicesView;
            DeliversServicesDB service = mListServices[position];
            // With Service Amazon, Culture "es" and User "shopper" the row reads "Amazon (es):
            // shopper"; an empty culture drops the brackets, giving "eBay: shopper".
            serviceHolder.mTxtName.Text = service.Service + (string.IsNullOrEmpty(service.Culture) ? "" : " (" + service.Culture + ")") + ": " + service.User;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_service_view, parent, false);

            var holder = new SettingsListServicesView(v)
            {
                mTxtName = v.FindViewById<TextView>(Resource.Id.txtServiceName),
                mBtnLogout = v.FindViewById<Button>(Resource.Id.btnServiceLogout)
            };
            // The position is read when the button is clicked, so a recycled holder logs out the
            // account it shows at that moment.
            holder.mBtnLogout.Click += (o, e) => mFragment.Logout(mListServices[holder.AdapterPosition]);
            return holder;
        }
    }

    public class SettingsListServicesView : RecyclerView.ViewHolder
    {
        public TextView mTxtName { get; set; }
        public Button mBtnLogout { get; set; }

        public SettingsListServicesView(View view) : base(view)
        {
        }
    }
}
