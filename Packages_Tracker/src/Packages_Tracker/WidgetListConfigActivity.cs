/*
 * Configuration screen for a package-list widget: the user picks the widget's theme, a status or
 * carrier filter, a sort field and direction, and which detail lines show. Each choice is held in
 * a settings field of this activity, and the public setters update both the on-screen label and
 * that field. OnCreate applies the app theme, reads the widget id from the launching intent, wires
 * the rows and switches, and seeds the labels from the field defaults. The add button runs
 * StartWidget, which returns the id as an OK result, saves every setting under that id, redraws
 * the widget and closes.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Classes;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.MaterialSwitch;
using System.Security.Policy;
using System;
using Microsoft.Maui.ApplicationModel;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using Google.Android.Material.Button;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Webkit;
using Android.OS;
using Android.Appwidget;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Google.Android.Material.TextField;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Android.App;

namespace Packages_Tracker
{
    /// <summary>
    /// The APPWIDGET_CONFIGURE action marks this activity as the configuration step for a widget.
    /// </summary>
    [Activity(Name = "com.telrirex.Packages_Tracker.WidgetListConfigActivity", Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser, Exported = false)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_CONFIGURE" })]
    public class WidgetListConfigActivity : AppCompatActivity
    {
        // Widget id read from the launch extras. It stays 0, the invalid widget id, when none is
        // given, and it is the key under which StartWidget saves the settings.
        private int appWidgetId;

        private int settingsTheme;
        // Text shown for a carrier filter, plus the key used to look up its colors; StartWidget
        // saves both along with settingsFilter.
        private string settingsFilterText = "";
        private string settingsFilterTextFix = "";

        private int settingsFilter;
        private int settingsSort;
        private int settingsAsc;
        // Show flags are stored as 1 or 0. Their starting values match the Checked state OnCreate
        // gives each switch: on for location, estimate and error, off for last update.
        private int settingsShowLoc = 1;
        private int settingsShowEstim = 1;
        private int settingsShowError = 1;
        private int settingsShowLastUpd = 0;

        AndroidX.AppCompat.Widget.Toolbar mToolbar = null;

        private TextView mTxtWidgetConfigTheme;
        private TextView mTxtWidgetConfigFilter;
        private TextView mTxtWidgetConfigSort;
        private TextView mTxtWidgetConfigAsc;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Both initialisations run before App.settings is first read below.
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            WidgetListProvider.InitAppVars(this);
            // When the app follows the system theme, the resolved system theme replaces the stored
            // one, so the switch below and settingsTheme both use it.
            if (App.settings.themeFromSystem)
                App.settings.theme = ThemeHandler.GetSystemTheme(this);
            // SetTheme has to come before SetContentView so the layout is inflated with the chosen
            // style. A theme value matching no case leaves the activity's default style.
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

            settingsTheme = App.settings.theme;
            SetContentView(Resource.Layout.widgetlist_config);

            mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.activity_widget_config_toolbar);
            SetSupportActionBar(mToolbar);
            // Reads the widget id from the intent that started this activity.
            AssignAppWidgetId();

            mTxtWidgetConfigTheme = FindViewById<TextView>(Resource.Id.txtWidgetConfigTheme);
            mTxtWidgetConfigFilter = FindViewById<TextView>(Resource.Id.txtWidgetConfigFilter);
            mTxtWidgetConfigSort = FindViewById<TextView>(Resource.Id.txtWidgetConfigSort);
            mTxtWidgetConfigAsc = FindViewById<TextView>(Resource.Id.txtWidgetConfigAsc);

            FloatingActionButton mBtnAddWidget = FindViewById<FloatingActionButton>(Resource.Id.configFabOk);
            // Confirming the configuration goes only through StartWidget.
            mBtnAddWidget.Click += (o, e) =>
            {
                StartWidget();
            };
            // Each row opens its own dialog. The theme and sort dialogs receive the current values
            // of their settings fields.
            FindViewById<LinearLayout>(Resource.Id.mLinWidgetConfigTheme).Click += (o, e) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = SupportFragmentManager;
                DialogListTheme dialog = new DialogListTheme(this, settingsTheme);
                dialog.Show(fragmentManager, "list_theme");
            };
            FindViewById<LinearLayout>(Resource.Id.mLinWidgetConfigFilter).Click += (o, e) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = SupportFragmentManager;
                DialogListFilters? dialog = new DialogListFilters(this);
                dialog.Show(fragmentManager, "list_filters");
            };
            FindViewById<LinearLayout>(Resource.Id.mLinWidgetConfigSort).Click += (o, e) =>
            {
                AndroidX.Fragment.App.FragmentManager fragmentManager = SupportFragmentManager;
                DialogListSort dialog = new DialogListSort(this, settingsSort, settingsAsc);
                dialog.Show(fragmentManager, "list_sort");
            };

            // Seeds the labels from the field values: the app theme, filter 0 with empty carrier
            // texts, and sort 0 with asc 0, which shows the ascending label.
            SetWidgetTheme(App.settings.theme);
            SetWidgetFilter(settingsFilter, settingsFilterText, settingsFilterTextFix);
            SetWidgetSortAsc(settingsSort, settingsAsc);

            Button mBtnSwitchPremium = FindViewById<Button>(Resource.Id.btnSwitchPremium);
            CardView mCardWidgetConfigPremium = FindViewById<CardView>(Resource.Id.cardWidgetConfigPremium);
            FrameLayout mFrameWidgetConfigPremium = FindViewById<FrameLayout>(Resource.Id.frameWidgetListConfigPremium);
            TextView mTxtConfigTitleStore = FindViewById<TextView>(Resource.Id.txtConfigTitleStore);
            TextView mTxtConfigTitleInfoShow = FindViewById<TextView>(Resource.Id.txtConfigTitleInfoShow);
            TextView mTxtConfigTitleOther = FindViewById<TextView>(Resource.Id.txtConfigTitleOther);
            MaterialSwitch mChkShowLocation = FindViewById<MaterialSwitch>(Resource.Id.mChkShowLocation);
            MaterialSwitch mChkShowEstim = FindViewById<MaterialSwitch>(Resource.Id.mChkShowEstim);
            MaterialSwitch mChkShowError = FindViewById<MaterialSwitch>(Resource.Id.mChkShowError);

            MaterialSwitch mChkShowLastUpdate = FindViewById<MaterialSwitch>(Resource.Id.mChkShowLastUpdate);

            // The premium card and frame show only when the local pro flag is off, and the add
            // button only when it is on. Without pro, no configuration can be confirmed on this
            // screen.
            mCardWidgetConfigPremium.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            mFrameWidgetConfigPremium.Visibility = App.settings.isLocalProEnabled ? ViewStates.Gone : ViewStates.Visible;
            if (App.settings.isLocalProEnabled)
                mBtnAddWidget.Show();
            else
                mBtnAddWidget.Hide();

            // Opens the settings detail on its Store page; the request code WIDGET_STORE_CONFIG
            // tags the result when that activity returns.
            mBtnSwitchPremium.Click += (o, e) =>
            {
                Intent intent = new Intent(this, typeof(SettingsActivityDetail));
                intent.PutExtra("Setting", "Store");
                StartActivityForResult(intent, SettingsActivityDetail.WIDGET_STORE_CONFIG);
            };

            // Initial Checked values mirror the field defaults, so a setting saved without
            // touching a switch still matches what the switch showed.
            mChkShowLocation.Checked = true;
            mChkShowLocation.Click += (o, e) =>
            {
                // Click fires after the switch has toggled, so Checked already holds the new
                // state: 1 when on, 0 when off.
                settingsShowLoc = mChkShowLocation.Checked ? 1 : 0;
            };

            mChkShowEstim.Checked = true;
            mChkShowEstim.Click += (o, e) =>
            {
                settingsShowEstim = mChkShowEstim.Checked ? 1 : 0;
            };

            mChkShowError.Checked = true;
            mChkShowError.Click += (o, e) =>
            {
                settingsShowError = mChkShowError.Checked ? 1 : 0;
            };

            mChkShowLastUpdate.Checked = false;
            mChkShowLastUpdate.Click += (o, e) =>
            {
                settingsShowLastUpd = mChkShowLastUpdate.Checked ? 1 : 0;
            };
        }

        // Sólo obtener el appWidgetId.
        private void AssignAppWidgetId()
        {
            // With no extras the id keeps its default 0. With extras that lack the appWidgetId
            // key, GetInt returns the fallback 0 given here.
            var extras = this.Intent.Extras;
            if (extras != null)
            {
                appWidgetId = extras.GetInt("appWidgetId", 0);
            }
        }

        private void StartWidget()
        {
            // The result carries the same widget id, and returning OK tells the widget host to
            // keep the widget.
            var resultValue = new Intent();
            resultValue.PutExtra("appWidgetId", appWidgetId);
            SetResult(Result.Ok, resultValue);

            // Settings are saved under the widget id first; UpdateAppWidget is then called with
            // that same id, and both happen before Finish closes the screen.
            WidgetSettingsParser.SetWidgetListProviderSettings(appWidgetId, settingsTheme, settingsFilter, settingsFilterText, settingsFilterTextFix,
                settingsSort, settingsAsc, settingsShowLoc, settingsShowEstim, settingsShowError, settingsShowLastUpd);
            WidgetListProvider.UpdateAppWidget(this, appWidgetId);

            Finish();
        }

        // Maps 0 to the system label, 1 to light and 2 to dark, and any other value to the system
        // label. The value itself is stored unchanged, so an unknown value such as 5 is still
        // saved as 5.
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

        // Values below App.maxElementsFilter are status filters, drawn with a package icon. A
        // value equal to or above it is a carrier filter, drawn as a colored badge with the
        // provider text.
        public void SetWidgetFilter(int filter, string provider, string providerFix)
        {
            ImageView mImgWidgetConfigFilterProvider = FindViewById<ImageView>(Resource.Id.imgWidgetConfigFilterProvider);
            ImageView mImgWidgetConfigFilter = FindViewById<ImageView>(Resource.Id.imgWidgetConfigFilter);

            if (filter < App.maxElementsFilter)
            {
                // Estado
                switch (filter)
                {
                    // A status value with no case here leaves the previous text and icon in place,
                    // but the carrier badge is still hidden.
                    case ClaseTrackersList.FILTER_ALL:
                        mTxtWidgetConfigFilter.Text = Resources.GetString(Resource.String.MenuVerTodos);
                        mImgWidgetConfigFilter.SetImageResource(Resource.Drawable.trackers_package_all);
                        break;
                    case ClaseTrackersList.FILTER_ACTIVE:
                        mTxtWidgetConfigFilter.Text = Resources.GetString(Resource.String.MenuVerNoEntregados);
                        mImgWidgetConfigFilter.SetImageResource(Resource.Drawable.trackers_package);
                        break;
                    case ClaseTrackersList.FILTER_DELIVERED:
                        mTxtWidgetConfigFilter.Text = Resources.GetString(Resource.String.MenuVerEntregados);
                        mImgWidgetConfigFilter.SetImageResource(Resource.Drawable.trackers_package_delivered);
                        break;
                    case ClaseTrackersList.FILTER_WAITING:
                        mTxtWidgetConfigFilter.Text = Resources.GetString(Resource.String.MenuVerPendientes);
                        mImgWidgetConfigFilter.SetImageResource(Resource.Drawable.state_waiting);
                        break;
                    case ClaseTrackersList.FILTER_ERROR:
                        // The widget lists the archived packages for this value (WidgetListProvider).
                        mTxtWidgetConfigFilter.Text = Resources.GetString(Resource.String.str_Archived_deliver);
                        mImgWidgetConfigFilter.SetImageResource(Resource.Drawable.trackers_package_error);
                        break;
                }
                mImgWidgetConfigFilterProvider.Visibility = ViewStates.Gone;
                mImgWidgetConfigFilter.Visibility = ViewStates.Visible;
            }
            else
            {
                // Transportista
                mTxtWidgetConfigFilter.Text = provider;
                // providerFix, not the display text, is the key for both color lookups. The
                // background color is used for the border and the foreground color for the fill.
                Color colorfondo = Converters.GetColorFromString(ClaseTrackersList.GetColorBackground(providerFix));
                Color colorTitulo = Converters.GetColorFromString(ClaseTrackersList.GetColorForeground(providerFix));

                // Colors only change when the badge background is a GradientDrawable; any other
                // drawable keeps its colors while the text still changes.
                Drawable background = mImgWidgetConfigFilterProvider.Background;

                // Verificar si el fondo es un tipo de Drawable que admita cambio de color
                if (background is GradientDrawable gradientDrawable)
                { 
                    // Cambiar el color de fondo
                    gradientDrawable.SetColor((int)colorTitulo);

                    // Change border color
                    int borderSizeInPixels = 4 * 3;
                    // The border is 12 pixels wide (4 * 3), drawn in the background color.
                    gradientDrawable.SetStroke(borderSizeInPixels, colorfondo);
                }

                mImgWidgetConfigFilterProvider.Visibility = ViewStates.Visible;
                mImgWidgetConfigFilter.Visibility = ViewStates.Gone;
            }

            // Stored in both branches, so StartWidget saves whatever was last shown, including
            // carrier texts passed along with a status filter.
            settingsFilter = filter;
            settingsFilterText = provider;
            settingsFilterTextFix = providerFix;
        }

        public void SetWidgetSortAsc(int sort, int asc)
        {
            string nombreSort = "";
            // Only asc 0 reads as ascending; any other value, such as 1, shows the descending
            // label.
            string nombreAsc = asc == 0 ? Resources.GetString(Resource.String.ActivityListDetailsOrderAsc) : Resources.GetString(Resource.String.ActivityListDetailsOrderDesc);
            // A sort value with no case leaves the sort label empty, while the value is still
            // stored for saving.
            switch (sort)
            {
                case ClaseTrackersList.SORT_PROVIDER:
                    nombreSort = Resources.GetString(Resource.String.ActivityListDetailsOrderProv);
                    break;
                case ClaseTrackersList.SORT_DATE:
                    nombreSort = Resources.GetString(Resource.String.ActivityListDetailsOrderDate);
                    break;
                case ClaseTrackersList.SORT_CREATED:
                    nombreSort = Resources.GetString(Resource.String.ActivityListDetailsOrderCreated);
                    break;
                case ClaseTrackersList.SORT_PACKAGE:
                    nombreSort = Resources.GetString(Resource.String.ActivityListDetailsOrderPack);
                    break;
                case ClaseTrackersList.SORT_STATE:
                    nombreSort = Resources.GetString(Resource.String.ActivityListDetailsOrderState);
                    break;
            }

            mTxtWidgetConfigSort.Text = nombreSort;
            mTxtWidgetConfigAsc.Text = nombreAsc;

            settingsSort = sort;
            settingsAsc = asc;
        }
    }
}
