using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Packages_Tracker
{
    /// <summary>
    /// Asks for how many days (1 to 7) a delivered package still counts as just delivered. OK keeps
    /// a number in range and shows it on the general settings; anything else changes nothing.
    /// </summary>
    public class DialogJustDelivDays : DialogFragment
    {
        int days;
        Activity mActivity;
        SettingsGeneralFragment mFragment;
        EditText mTxtDays;

        public DialogJustDelivDays(int days, Activity activity, SettingsGeneralFragment fragment)
        {
            this.days = days;
            this.mActivity = activity;
            this.mFragment = fragment;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = mActivity.LayoutInflater.Inflate(Resource.Layout.dialog_just_deliv_days, null);
            mTxtDays = view.FindViewById<EditText>(Resource.Id.txtJustDelivDays);
            mTxtDays.Text = days.ToString();

            return new AlertDialog.Builder(mActivity)
                .SetPositiveButton(mActivity.Resources.GetString(Resource.String.ok), OkClicked)
                .SetNegativeButton(mActivity.Resources.GetString(Resource.String.cancel), (s, e) => Dismiss())
                .SetView(view)
                .Create();
        }

        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            if (int.TryParse(mTxtDays.Text?.Trim(), out int newDays) && newDays >= 1 && newDays <= 7)
            {
                App.settings.listElementJustDeliveredDays = newDays;
                mFragment.SetDelivNumDays();
            }
            Dismiss();
        }
    }
}
