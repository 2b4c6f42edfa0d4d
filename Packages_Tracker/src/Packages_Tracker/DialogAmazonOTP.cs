using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;

using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// Asks for the one-time code Amazon sent (dialogText is Amazon's own prompt) and hands it to the
    /// main list, which signs in with it and imports the orders.
    /// </summary>
    public class DialogAmazonOTP : DialogFragment
    {
        private readonly MainActivityFragment fragment;
        private readonly DeliversServicesDB service;
        private readonly string dialogText;

        public DialogAmazonOTP(MainActivityFragment fragment, DeliversServicesDB service, string dialogText)
        {
            this.fragment = fragment;
            this.service = service;
            this.dialogText = dialogText;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_amazon_otp, null);
            view.FindViewById<TextView>(Resource.Id.txtAmazonOTPText).Text = dialogText;
            EditText mTxtCode = view.FindViewById<EditText>(Resource.Id.txtAmazonOTPCode);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle("Amazon");
            builder.SetView(view);
            builder.SetPositiveButton(Resource.String.ok, (s, e) => fragment.SendAmazonOTPRequest(mTxtCode.Text, service));
            builder.SetNegativeButton(Resource.String.cancel, (s, e) => App.amazonOTPParameters = null);
            return builder.Create();
        }
    }
}
