/*
 * Shows a delivery's sender, receiver, description and last-update time in a bottom sheet, copying
 * text and visibility straight from the ClaseDeliverTracker passed in. On tablets the sheet is 800
 * dp wide; elsewhere it fills the screen width, and it always fills the height.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using Packages_Tracker.Common;

namespace Packages_Tracker
{
    public class DialogPackageDetailInfo : Google.Android.Material.BottomSheet.BottomSheetDialogFragment
    {
        global::Classes.ClaseDeliverTracker mDeliver;

        /// <summary>
        /// Marks an instance made without a delivery. OnCreateView then returns no view instead of
        /// reading the null mDeliver.
        /// </summary>
        bool defaultConstructor;

        public DialogPackageDetailInfo()
        {
            defaultConstructor = true;
        }

        public DialogPackageDetailInfo(global::Classes.ClaseDeliverTracker deliver)
        {
            this.mDeliver = deliver;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Converts 800 dp to pixels for the current density. A width of 0 means not a tablet
            // and is replaced by MatchParent below.
            int width = App.IsTablet(Context) ? Converters.GetPixelsFromDps(Context, 800) : 0;
            // Both dimensions fill the parent unless the tablet width applies.
            Dialog.Window.SetLayout(width > 0 ? width : ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Parameterless construction leaves mDeliver unset, so the view is skipped rather than
            // built from missing data.
            if (defaultConstructor)
            {
                return null;
            }

            // Inflate the layout to use as dialog or embedded fragment
            View view = inflater.Inflate(Resource.Layout.dialog_info_box, container, false);
            LinearLayout laySenderReceiver = view.FindViewById<LinearLayout>(Resource.Id.laySenderReceiverInfo);
            LinearLayout laySender = view.FindViewById<LinearLayout>(Resource.Id.laySenderInfo);
            LinearLayout layReceiver = view.FindViewById<LinearLayout>(Resource.Id.layReceiverInfo);
            LinearLayout layDesc = view.FindViewById<LinearLayout>(Resource.Id.layDescInfo);
            LinearLayout layLastUpdate = view.FindViewById<LinearLayout>(Resource.Id.layLastUpdateInfo);
            TextView txtSender = view.FindViewById<TextView>(Resource.Id.txtSender);
            TextView txtReceiver = view.FindViewById<TextView>(Resource.Id.txtReceiver);
            TextView txtSenderAddress = view.FindViewById<TextView>(Resource.Id.txtSenderAddress);
            TextView txtReceiverAddress = view.FindViewById<TextView>(Resource.Id.txtReceiverAddress);
            TextView txtLastUpdate = view.FindViewById<TextView>(Resource.Id.txtLastUpdate);
            TextView txtDesc = view.FindViewById<TextView>(Resource.Id.txtDesc);
            // Block and field visibilities come already computed on the delivery object; only the
            // description and last-update rows are decided here.
            laySenderReceiver.Visibility = mDeliver.senderReceiverBlockVisibility;
            laySender.Visibility = mDeliver.senderBlockVisibility;
            layReceiver.Visibility = mDeliver.receiverBlockVisibility;
            // The description row is hidden for a null or empty description.
            layDesc.Visibility = !string.IsNullOrEmpty(mDeliver.descripcion) ? ViewStates.Visible : ViewStates.Gone;
            // A time of DateTime.MinValue hides the last-update row.
            layLastUpdate.Visibility = mDeliver.timeLastUpdate != System.DateTime.MinValue ? ViewStates.Visible : ViewStates.Gone;
            txtSender.Visibility = mDeliver.senderVisibility;
            txtReceiver.Visibility = mDeliver.receiverVisibility;
            txtSenderAddress.Visibility = mDeliver.senderAddressVisibility;
            txtReceiverAddress.Visibility = mDeliver.receiverAddressVisibility;
            txtSender.Text = mDeliver.sender;
            txtSenderAddress.Text = mDeliver.senderAddress;
            txtReceiver.Text = mDeliver.receiver;
            txtReceiverAddress.Text = mDeliver.receiverAddress;
            txtLastUpdate.Text = mDeliver.timeLastUpdateString;
            txtDesc.Text = mDeliver.descripcion;

            return view;
        }
    }
}
