/*
 * Theme picker with four choices: follow the system, light (0), dark (1) and black (2). "System"
 * is stored as theme 0 with themeFromSystem set. It serves the app settings screen and two widget
 * configuration screens; the constructor used decides which host gets the result, and
 * fromWidgetConf hides the system option for widgets. The selection survives recreation through
 * OnSaveInstanceState, and OnCreateDialog restores it and re-derives the host by casting the
 * current Activity. On OK, the settings host gets the flag and a concrete theme, while widget
 * hosts get only the theme number.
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
    public class DialogListTheme : DialogFragment
    {
        /// <summary>
        /// At most one of these three hosts is set by a constructor. OkClicked checks them in this
        /// order and falls through to the package-widget host.
        /// </summary>
        SettingsActivity mSettingsActivity;
        WidgetListConfigActivity mWidgetListConfigActivity;
        WidgetPackageConfigActivity mWidgetPackageConfigActivity;
        int theme;
        bool themeFromSystem;
        /// <summary>
        /// True for both widget constructors. It hides the system row and is kept across
        /// recreation.
        /// </summary>
        bool fromWidgetConf;

        RadioButton mRadThemeSystem;
        RadioButton mRadThemeLight;
        RadioButton mRadThemeDark;
        RadioButton mRadThemeBlack;
        ConstraintLayout mLayThemeSystem;
        ConstraintLayout mLayThemeLight;
        ConstraintLayout mLayThemeDark;
        ConstraintLayout mLayThemeBlack;

        /// <summary>
        /// Leaves theme 0 and both flags false; on recreation OnCreateDialog fills them in from the
        /// saved bundle.
        /// </summary>
        public DialogListTheme()
        {
        }

        public DialogListTheme(SettingsActivity activity)
        {
            this.mSettingsActivity = activity;
            this.theme = App.settings.theme;
            this.themeFromSystem = App.settings.themeFromSystem;
            fromWidgetConf = false;
        }

        public DialogListTheme(WidgetListConfigActivity activity, int theme)
        {
            this.mWidgetListConfigActivity = activity;
            this.mWidgetPackageConfigActivity = null;
            this.mSettingsActivity = null;
            this.theme =theme;
            // Widgets never follow the system theme, so the flag starts false here.
            this.themeFromSystem = false;
            fromWidgetConf = true;
        }

        public DialogListTheme(WidgetPackageConfigActivity activity, int theme)
        {
            this.mWidgetPackageConfigActivity = activity;
            this.mWidgetListConfigActivity = null;
            this.mSettingsActivity = null;
            this.theme =theme;
            this.themeFromSystem = false;
            fromWidgetConf = true;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These keys must match the ones read back in OnCreateDialog.
            outState.PutInt("theme", theme);
            outState.PutBoolean("themeFromSystem", themeFromSystem);
            outState.PutBoolean("fromWidgetConf", fromWidgetConf);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Only on recreation: the saved values override the current ones, and each host field
            // becomes the Activity if it is of that type and null otherwise, so only the matching
            // host is set.
            if (savedInstanceState != null)
            {
                theme = savedInstanceState.GetInt("theme", theme);
                themeFromSystem = savedInstanceState.GetBoolean("themeFromSystem", themeFromSystem);
                fromWidgetConf = savedInstanceState.GetBoolean("fromWidgetConf", fromWidgetConf);
                mSettingsActivity = Activity as SettingsActivity;
                mWidgetListConfigActivity = Activity as WidgetListConfigActivity;
                mWidgetPackageConfigActivity = Activity as WidgetPackageConfigActivity;
            }
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_theme, null);
            mRadThemeSystem = view.FindViewById<RadioButton>(Resource.Id.radThemeSys);
            mRadThemeLight = view.FindViewById<RadioButton>(Resource.Id.radThemeLight);
            mRadThemeDark = view.FindViewById<RadioButton>(Resource.Id.radThemeDark);
            mRadThemeBlack = view.FindViewById<RadioButton>(Resource.Id.radThemeBlack);
            mLayThemeSystem = view.FindViewById<ConstraintLayout>(Resource.Id.layThemeSys);
            mLayThemeLight = view.FindViewById<ConstraintLayout>(Resource.Id.layThemeLight);
            mLayThemeDark = view.FindViewById<ConstraintLayout>(Resource.Id.layThemeDark);
            mLayThemeBlack = view.FindViewById<ConstraintLayout>(Resource.Id.layThemeBlack);

            // The system row is shown only when ThemeHandler.SystemThemeCompatible() is true and
            // the dialog was not opened for a widget.
            mLayThemeSystem.Visibility = ThemeHandler.SystemThemeCompatible() && !fromWidgetConf ? ViewStates.Visible : ViewStates.Gone;
            // Each handler updates the fields first and then passes them to SelectTheme. The
            // system and light choices both store theme 0 and differ only in the flag.
            mRadThemeSystem.Click += (o, e) => { theme = (int)0; themeFromSystem = true; SelectTheme(theme, themeFromSystem); };
            mRadThemeLight.Click += (o, e) => { theme = (int)0; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };
            mRadThemeDark.Click += (o, e) => { theme = (int)1; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };
            mRadThemeBlack.Click += (o, e) => { theme = (int)2; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };
            mLayThemeSystem.Click += (o, e) => { theme = (int)0; themeFromSystem = true; SelectTheme(theme, themeFromSystem); };
            mLayThemeLight.Click += (o, e) => { theme = (int)0; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };
            mLayThemeDark.Click += (o, e) => { theme = (int)1; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };
            mLayThemeBlack.Click += (o, e) => { theme = (int)2; themeFromSystem = false; SelectTheme(theme, themeFromSystem); };

            // Runs after the radio lookups so the initial state is drawn. SelectTheme only touches
            // the buttons, never the fields.
            SelectTheme(theme, themeFromSystem);

            TextView titulo = view.FindViewById<TextView>(Resource.Id.title);
            TextView tvThemeSys = view.FindViewById<TextView>(Resource.Id.tvThemeSys);
            TextView tvThemeLight = view.FindViewById<TextView>(Resource.Id.tvThemeLight);
            TextView tvThemeDark = view.FindViewById<TextView>(Resource.Id.tvThemeDark);
            TextView tvThemeBlack = view.FindViewById<TextView>(Resource.Id.tvThemeBlack);

            var layoutBuilder = new MaterialAlertDialogBuilder(Activity)
                .SetPositiveButton(Activity.Resources.GetString(Resource.String.ok), this.OkClicked)
                .SetNegativeButton(Activity.Resources.GetString(Resource.String.cancel), this.CancelClicked);
            layoutBuilder.SetView(view);

            var dialog = layoutBuilder.Create();
            return dialog;
        }

        /// <summary>
        /// The flag wins: when themeFromSystem is true, only the system radio is checked, whatever
        /// theme holds. For example, theme 1 with the flag false checks only Dark, and theme 1 with
        /// the flag true checks only System.
        /// </summary>
        private void SelectTheme(int theme, bool themeFromSystem)
        {
            mRadThemeSystem.Checked = themeFromSystem;
            mRadThemeLight.Checked = !themeFromSystem && theme == (int)0;
            mRadThemeDark.Checked = !themeFromSystem && theme == (int)1;
            mRadThemeBlack.Checked = !themeFromSystem && theme == (int)2;
        }

        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            if (mSettingsActivity != null)
            {
                if (themeFromSystem)
                {
                    // Turns the system choice into a concrete theme number before handing it over,
                    // so the settings host always gets a real theme alongside the flag.
                    theme = ThemeHandler.GetSystemTheme(mSettingsActivity);
                }
                mSettingsActivity.SetThemeValue(themeFromSystem, theme);
                // Resets the app-wide App.settingSelectedId to -1 after the theme is applied.
                App.settingSelectedId = -1;
            }
            else if (mWidgetListConfigActivity != null)
            {
                mWidgetListConfigActivity.SetWidgetTheme(theme);
            }
            else
            {
                // Reached whenever neither of the other hosts is set, so this host must be
                // present.
                mWidgetPackageConfigActivity.SetWidgetTheme(theme);
            }

            Dismiss();
        }

        private void CancelClicked(object sender, DialogClickEventArgs args)
        {
            Dismiss();
        }
    }
}
