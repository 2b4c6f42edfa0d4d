/*
 * Configuration screen for a single-package widget: the user picks a theme, a package, and whether
 * the last update time is shown. OnCreate applies the app theme, reads the widget id from the
 * launching intent, and wires the theme and package rows to their dialogs. The add button stays
 * hidden until SetWidgetPackage records a package, so a widget cannot be confirmed without one.
 * StartWidget then returns the widget id as an OK result, saves the theme, package id and flag
 * under that id, redraws the widget and closes.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.FloatingActionButton;
using System;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.Appwidget;
using Android.Content.Res;
using AndroidX.CardView.Widget;
using Google.Android.Material.MaterialSwitch;
using AndroidX.AppCompat.App;
using Android.App;
using Classes;
using Android.Graphics;

namespace Packages_Tracker
{
    [Activity(Name = "com.telrirex.Packages_Tracker.WidgetPackageConfigActivity", Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser, Exported = false)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_CONFIGURE" })]
    public class WidgetPackageConfigActivity : AppCompatActivity
    {
        // Widget id from the launch extras; it stays 0 when none arrives, and it is the key
        // StartWidget saves under.
        private int appWidgetId;

        private int settingsTheme;
        // Id of the chosen package. It stays empty until SetWidgetPackage runs, which is also when
        // the add button first appears.
        private string settingsPackageId = "";
        private int settingsShowLastUpd = 0;

        AndroidX.AppCompat.Widget.Toolbar mToolbar = null;

        private TextView mTxtWidgetConfigTheme;
        private TextView mTxtWidgetConfigPackage;
        private TextView mTxtWidgetConfigPackageHeader;

        private ImageView mImgWidgetConfigPackageProvider;

        // Kept as a field because SetWidgetPackage shows it once a package is picked.
        private FloatingActionButton mBtnAddWidget;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            WidgetListProvider.InitAppVars(this);
            if (App.settings.themeFromSystem)
                App.settings.theme = ThemeHandler.GetSystemTheme(this);
            // SetTheme has to come before SetContentView so the layout is inflated with the chosen
            // style; an unmatched value keeps the default style.
            switch (App.settings.theme)
            {
                case ClaseSettings.THEME_LIGHT:
                    this.SetTheme(Resource.Style.AppTheme);
                    break;
                case ClaseSettings.THEME_DARK:
                    this.SetTheme(Resource.Style.AppTheme_Dark_Theme);
                    break;
                case ClaseSettings.THEME_BLACK:
                    this.SetTheme(Resource.Style.AppTheme_Black_Theme);
                    break;
            }

            // Starts from the app theme, which has already been replaced by the system theme when
            // the app follows the system.
            settingsTheme = App.settings.theme;
            SetContentView(Resource.Layout.widgetpackage_config);

            mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.activity_widget_config_toolbar);
            SetSupportActionBar(mToolbar);
            AssignAppWidgetId();

            mTxtWidgetConfigTheme = FindViewById<TextView>(Resource.Id.txtWidgetConfigTheme);

            mTxtWidgetConfigPackage = FindViewById<TextView>(Resource.Id.txtWidgetConfigPackage);
            mImgWidgetConfigPackageProvider = FindViewById<ImageView>(Resource.Id.imgWidgetConfigPackageProvider);

            mBtnAddWidget = FindViewById<FloatingActionButton>(Resource.Id.configFabOk);
            mBtnAddWidget.Click += (o, e) =>
            {
                StartWidget();
            };
            FindViewById<LinearLayout>(Resource.Id.mLinWidgetConfigTheme).Click += (o, e) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = SupportFragmentManager;
                DialogListTheme dialog = new DialogListTheme(this, settingsTheme);
                dialog.Show(fragmentManager, "list_theme");
            };
            // The package dialog receives this activity.
            FindViewById<LinearLayout>(Resource.Id.mLinWidgetConfigPackage).Click += (o, e) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = SupportFragmentManager;
                DialogListPackages dialog = new DialogListPackages(this);
                dialog.Show(fragmentManager, "list_packages");
            };

            SetWidgetTheme(App.settings.theme);

            Button mBtnSwitchPremium = FindViewById<Button>(Resource.Id.btnSwitchPremium);
            CardView mCardWidgetConfigPremium = FindViewById<CardView>(Resource.Id.cardWidgetConfigPremium);
            FrameLayout mFrameWidgetConfigPremium = FindViewById<FrameLayout>(Resource.Id.frameWidgetPackConfigPremium);
            TextView mTxtConfigTitlePackage = FindViewById<TextView>(Resource.Id.txtConfigTitlePackage);

            mTxtWidgetConfigPackageHeader = FindViewById<TextView>(Resource.Id.txtWidgetConfigPackageHeader);
            MaterialSwitch mChkShowLastUpdate = FindViewById<MaterialSwitch>(Resource.Id.mChkShowLastUpdate);

            // The premium card follows the pro flag, but the add button is hidden whatever that
            // flag is, until a package is chosen.
            mCardWidgetConfigPremium.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            mFrameWidgetConfigPremium.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            mBtnAddWidget.Hide();
             
            // Matches the default 0 of settingsShowLastUpd. Click reads the already toggled state
            // and stores 1 or 0.
            mChkShowLastUpdate.Checked = false;
            mChkShowLastUpdate.Click += (o, e) =>
            {
                settingsShowLastUpd = mChkShowLastUpdate.Checked ? 1 : 0;
            };

            mBtnSwitchPremium.Click += (o, e) =>
            {
                Intent intent = new Intent(this, typeof(SettingsActivityDetail));
                intent.PutExtra("Setting", "Store");
                StartActivityForResult(intent, SettingsActivityDetail.WIDGET_STORE_CONFIG);
            };

        }

        // Sólo obtener el appWidgetId.
        private void AssignAppWidgetId()
        {
            // With no extras the id keeps 0; a missing key also yields the fallback 0.
            var extras = this.Intent.Extras;
            if (extras != null)
            {
                appWidgetId = extras.GetInt("appWidgetId", 0);
            }
        }

        private void StartWidget()
        {
            // OK with the same widget id tells the host to keep the widget. The settings are saved
            // under that id before UpdateAppWidget and Finish.
            var resultValue = new Intent();
            resultValue.PutExtra("appWidgetId", appWidgetId);
            SetResult(Result.Ok, resultValue);

            WidgetSettingsParser.SetWidgetPackageProviderSettings(appWidgetId, settingsTheme, settingsPackageId, settingsShowLastUpd);

            WidgetPackageProvider.UpdateAppWidget(this, appWidgetId);

            Finish();
        }

        // Theme 1 shows light, 2 shows dark, and 0 or any other value shows the system label. The
        // value is stored as given.
        public void SetWidgetTheme(int theme)
        {
            string nombreThemeId = string.Empty;
            switch (theme)
            {
                case 0:
                    nombreThemeId = Resources.GetString(Resource.String.MenuSistema);
                    break;
                case 1:
                    nombreThemeId = Resources.GetString(Resource.String.MenuClaro);
                    break;
                case 2:
                    nombreThemeId = Resources.GetString(Resource.String.MenuOscuro);
                    break;
                default:
                    nombreThemeId = Resources.GetString(Resource.String.MenuSistema);
                    break;
            }
            mTxtWidgetConfigTheme.Text = nombreThemeId;
            settingsTheme = theme;
        }

        // Fills the package row: resourceProv is a drawable resource id for the provider image,
        // nombre goes to the header, and numSeguimiento goes to the row text. Only id is kept for
        // saving; the texts are for display.
        public void SetWidgetPackage(string id, string nombre, string numSeguimiento, int resourceProv)
        {
            mImgWidgetConfigPackageProvider.SetImageResource(resourceProv);
            mTxtWidgetConfigPackageHeader.Text = nombre;

            mTxtWidgetConfigPackage.Text = numSeguimiento;

            settingsPackageId = id;

            // Showing the button here is the only way this activity reaches StartWidget.
            mBtnAddWidget.Show();

        }
    }
}
