/*
 * Shows a sort-order picker with five sort keys (indexes 0 to 4) and two directions (0 ascending,
 * 1 descending), and hands the chosen pair back to the screen that opened it. Each constructor
 * sets the starting selection. OnCreateDialog builds the view and wires every radio button and its
 * surrounding row to SelectSort or SelectAsc, and those two methods keep the buttons and the
 * selected fields in step. On OK, the main-screen variant writes the pair into App.settings and
 * calls the activity's SetSort, while the widget variant only passes the pair to the widget
 * configuration activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;

using Google.Android.Material.Dialog;

using Packages_Tracker.Common;

namespace Packages_Tracker
{
    public class DialogListSort : DialogFragment
    {
        /// <summary>
        /// Non-null only when the Activity constructor built the dialog; OkClicked uses this to
        /// choose between the settings path and the widget path.
        /// </summary>
        MainActivity mActivity;

        WidgetListConfigActivity mWidgetListConfigActivity;

        RadioButton mRadCreate;
        RadioButton mRadModif;
        RadioButton mRadProvName;
        RadioButton mRadEstim;
        RadioButton mRadDeliv;
        ConstraintLayout mLayCreate;
        ConstraintLayout mLayModif;
        ConstraintLayout mLayProvName;
        ConstraintLayout mLayEstim;
        ConstraintLayout mLayDeliv;
        RadioButton mRadAsc;
        RadioButton mRadDes;
        ConstraintLayout mLayAsc;
        ConstraintLayout mLayDes;
        /// <summary>
        /// Both start at -1, meaning nothing is chosen, and each constructor replaces them before
        /// the dialog is built.
        /// </summary>
        int selectedSort = -1;
        int selectedAsc = -1;

        public DialogListSort(Activity activity)
        {
            // The cast throws InvalidCastException if the host is not a MainActivity.
            this.mActivity = (MainActivity)activity;
            // The starting selection comes from the stored list settings, so reopening the dialog
            // shows the current order.
            this.selectedSort = App.settings.listElementSort;
            this.selectedAsc = App.settings.listElementSortAscDesc;
        }

        /// <summary>
        /// Widget variant: the caller supplies the widget's current sort and direction, and
        /// App.settings is neither read nor written.
        /// </summary>
        public DialogListSort(WidgetListConfigActivity activity, int selectedSort, int selectedAsc)
        {
            this.mWidgetListConfigActivity = activity;
            // Leaving this null is what routes OkClicked to the widget activity.
            this.mActivity = null;
            this.selectedSort = selectedSort;
            this.selectedAsc = selectedAsc;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_list_sort, null);
            mRadCreate = view.FindViewById<RadioButton>(Resource.Id.radCreate);
            mRadModif = view.FindViewById<RadioButton>(Resource.Id.radModif);
            mRadProvName = view.FindViewById<RadioButton>(Resource.Id.radProvName);
            mRadEstim = view.FindViewById<RadioButton>(Resource.Id.radEstim);
            mRadDeliv = view.FindViewById<RadioButton>(Resource.Id.radDeliv);
            mLayCreate = view.FindViewById<ConstraintLayout>(Resource.Id.laySortCreate);
            mLayModif = view.FindViewById<ConstraintLayout>(Resource.Id.laySortModif);
            mLayProvName = view.FindViewById<ConstraintLayout>(Resource.Id.laySortProv);
            mLayEstim = view.FindViewById<ConstraintLayout>(Resource.Id.laySortEstim);
            mLayDeliv = view.FindViewById<ConstraintLayout>(Resource.Id.laySortDeliv);
            mRadAsc = view.FindViewById<RadioButton>(Resource.Id.radAsc);
            mRadDes = view.FindViewById<RadioButton>(Resource.Id.radDes);
            mLayAsc = view.FindViewById<ConstraintLayout>(Resource.Id.laySortAsc);
            mLayDes = view.FindViewById<ConstraintLayout>(Resource.Id.laySortDesc);

            // The radio button and its row select the same index, so tapping anywhere on a row
            // works like tapping its button.
            mRadCreate.Click += (o, e) => { SelectSort(0); };
            mLayCreate.Click += (o, e) => { SelectSort(0); };
            mRadModif.Click += (o, e) => { SelectSort(1); };
            mLayModif.Click += (o, e) => { SelectSort(1); };
            mRadProvName.Click += (o, e) => { SelectSort(2); };
            mLayProvName.Click += (o, e) => { SelectSort(2); };
            mRadEstim.Click += (o, e) => { SelectSort(3); };
            mLayEstim.Click += (o, e) => { SelectSort(3); };
            mRadDeliv.Click += (o, e) => { SelectSort(4); };
            mLayDeliv.Click += (o, e) => { SelectSort(4); };
            mRadAsc.Click += (o, e) => { SelectAsc(0); };
            mLayAsc.Click += (o, e) => { SelectAsc(0); };
            mRadDes.Click += (o, e) => { SelectAsc(1); };
            mLayDes.Click += (o, e) => { SelectAsc(1); };
            // Applied after every view lookup, because SelectSort and SelectAsc dereference the
            // radio fields.
            SelectSort(selectedSort);
            SelectAsc(selectedAsc);

            TextView titulo = view.FindViewById<TextView>(Resource.Id.title);
            TextView tvCreate = view.FindViewById<TextView>(Resource.Id.tvCreate);
            TextView tvModif = view.FindViewById<TextView>(Resource.Id.tvModif);
            TextView tvProvName = view.FindViewById<TextView>(Resource.Id.tvProvName);
            TextView tvEstim = view.FindViewById<TextView>(Resource.Id.tvEstim);
            TextView tvDeliv = view.FindViewById<TextView>(Resource.Id.tvDeliv);
            TextView tvAsc = view.FindViewById<TextView>(Resource.Id.tvAsc);
            TextView tvDes = view.FindViewById<TextView>(Resource.Id.tvDes);

            var layoutBuilder = new MaterialAlertDialogBuilder(Activity)
                .SetPositiveButton(Activity.Resources.GetString(Resource.String.ok), this.OkClicked)
                .SetNegativeButton(Activity.Resources.GetString(Resource.String.cancel), this.CancelClicked);
            layoutBuilder.SetView(view);

            var dialog = layoutBuilder.Create();
            return dialog;
        }

        /// <summary>
        /// Checks only the radio whose index matches and clears the rest. An index outside 0 to 4,
        /// such as the initial -1, leaves all five unchecked but is still stored. For example,
        /// index 3 checks only mRadEstim.
        /// </summary>
        private void SelectSort(int index)
        {
            mRadCreate.Checked = index == 0;
            mRadModif.Checked = index == 1;
            mRadProvName.Checked = index == 2;
            mRadEstim.Checked = index == 3;
            mRadDeliv.Checked = index == 4;

            selectedSort = index;
        }

        /// <summary>
        /// Same scheme for direction: 0 checks mRadAsc, 1 checks mRadDes, and any other value
        /// checks neither but is still stored.
        /// </summary>
        private void SelectAsc(int index)
        {
            mRadAsc.Checked = index == 0;
            mRadDes.Checked = index == 1;

            selectedAsc = index;
        }

        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            // Settings are written before SetSort so the activity sees the new values when it is
            // called.
            if (mActivity != null)
            {
                App.settings.listElementSort = selectedSort;
                App.settings.listElementSortAscDesc = selectedAsc;

                mActivity.SetSort();
            }
            else
            {
                // Hands over the pair without touching App.settings.
                mWidgetListConfigActivity.SetWidgetSortAsc(selectedSort, selectedAsc);
            }

            Dismiss();
        }

        private void CancelClicked(object sender, DialogClickEventArgs args)
        {
            // Discards the selection; nothing was written while the dialog was open.
            Dismiss();
        }
    }
}
