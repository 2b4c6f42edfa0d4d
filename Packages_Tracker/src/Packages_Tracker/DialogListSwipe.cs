/*
 * Lets the user pick which action a list swipe triggers, for either the left or the right
 * direction, using index 0, 1 or 2 for the delete, update and mark-delivered rows. The constructor
 * reads the current value for that direction from App.settings. OnCreateDialog builds the view and
 * wires each radio and row to SelectSwipe. OkClicked writes the selection back to the same
 * direction's setting and then calls SetSwipe on the settings activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;

using Newtonsoft.Json;

using Packages_Tracker.Common;

namespace Packages_Tracker
{
    public class DialogListSwipe : DialogFragment
    {
        SettingsActivityDetail mActivity;

        int selectedSwipe;
        /// <summary>
        /// Chooses which of the two swipe settings is read at construction and written on OK.
        /// </summary>
        bool swipeLeft;

        RadioButton mRadDelete;
        RadioButton mRadUpdate;
        RadioButton mRadMarkDeliv;

        public DialogListSwipe(Activity activity, bool swipeLeft)
        {
            // Throws InvalidCastException unless the host is a SettingsActivityDetail.
            this.mActivity = (SettingsActivityDetail)activity;
            this.swipeLeft = swipeLeft;
            this.selectedSwipe = this.swipeLeft ? App.settings.listElementSwipeLeft : App.settings.listElementSwipeRight;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var layoutBuilder = new AlertDialog.Builder(Activity)
                .SetPositiveButton(Activity.Resources.GetString(Resource.String.ok), this.OkClicked)
                .SetNegativeButton(Activity.Resources.GetString(Resource.String.cancel), this.CancelClicked);

            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_list_swipe, null);
            mRadDelete = view.FindViewById<RadioButton>(Resource.Id.radDelete);
            mRadUpdate = view.FindViewById<RadioButton>(Resource.Id.radUpdate);
            mRadMarkDeliv = view.FindViewById<RadioButton>(Resource.Id.radMarkDeliv);
            ConstraintLayout layDelete = view.FindViewById<ConstraintLayout>(Resource.Id.layDelete);
            ConstraintLayout layUpdate = view.FindViewById<ConstraintLayout>(Resource.Id.layUpdate);
            ConstraintLayout layMarkDeliv = view.FindViewById<ConstraintLayout>(Resource.Id.layMarkDeliv);

            // The radio button and its row share an index, so a tap anywhere on the row selects
            // it.
            mRadDelete.Click += (o, e) => { SelectSwipe(0); };
            layDelete.Click += (o, e) => { SelectSwipe(0); };
            mRadUpdate.Click += (o, e) => { SelectSwipe(1); };
            layUpdate.Click += (o, e) => { SelectSwipe(1); };
            mRadMarkDeliv.Click += (o, e) => { SelectSwipe(2); };
            layMarkDeliv.Click += (o, e) => { SelectSwipe(2); };

            // Must run after the radio lookups above, because SelectSwipe sets their Checked
            // state.
            SelectSwipe(selectedSwipe);

            TextView header = view.FindViewById<TextView>(Resource.Id.title);
            TextView tvDelete = view.FindViewById<TextView>(Resource.Id.tvDelete);
            TextView tvUpdate = view.FindViewById<TextView>(Resource.Id.tvUpdate);
            TextView tvMarkDeliv = view.FindViewById<TextView>(Resource.Id.tvMarkDeliv);
            // The labels take the app-wide font from App.mFont.
            header.Typeface = App.mFont;
            tvDelete.Typeface = App.mFont;
            tvUpdate.Typeface = App.mFont;
            tvMarkDeliv.Typeface = App.mFont;

            layoutBuilder.SetView(view);

            var dialog = layoutBuilder.Create();
            return dialog;
        }

        /// <summary>
        /// Checks only the radio whose index matches. A value outside 0 to 2 leaves all three
        /// unchecked but is still stored and would be written on OK.
        /// </summary>
        private void SelectSwipe(int index)
        {
            mRadDelete.Checked = index == 0;
            mRadUpdate.Checked = index == 1;
            mRadMarkDeliv.Checked = index == 2;

            selectedSwipe = index;
        }

        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            if (swipeLeft)
            {
                App.settings.listElementSwipeLeft = selectedSwipe;
            }
            else
            {
                App.settings.listElementSwipeRight = selectedSwipe;
            }

            // Called after the setting is updated, so the activity reads the new value.
            mActivity.SetSwipe();

            Dismiss();
        }

        private void CancelClicked(object sender, DialogClickEventArgs args)
        {
            Dismiss();
        }
    }
}
