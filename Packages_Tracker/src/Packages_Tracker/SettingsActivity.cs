/*
 * Hosts the settings list and keeps the remembered entry in the shared App state. OnCreate applies
 * the saved theme, binds each row to a handler and reopens the entry held in
 * App.settingSelectedId. Every row goes through ClickItem. On tablets it swaps a fragment into the
 * right-hand detail pane through OpenSettingsTabletMode. On phones it starts
 * SettingsActivityDetail with a "Setting" extra and the row position as the request code.
 * OnActivityResult refreshes the provider summary or passes sign-in results to the fragment tagged
 * "Sync_Setting". Home and Back return App.themeChanged and App.refreshMainList to the caller and
 * reset the remembered entry to -1.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Net;
using Android.Widget;
using Java.Util;
using Android.Graphics;
using Android.Preferences;
using Microsoft.Identity.Client;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using Firebase.Crashlytics;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Material.Snackbar;
using Google.Android.Material.BottomSheet;
using AndroidX.RecyclerView.Widget;
using System.Text;
using Classes;
using AndroidX.Work;
using AndroidX.CoordinatorLayout.Widget;
using Microsoft.Maui.ApplicationModel;

namespace Packages_Tracker;

[Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser)]
public class SettingsActivity : AppCompatActivity
{
	AndroidX.AppCompat.Widget.Toolbar mToolbar;
	TextView mToolbarText;
	TextView mTxtProvTextNum;
	TextView mTxtThemeTextTheme;
	/// <summary>
	/// Looked up only when App.IsTablet is true, so it stays null on phones.
	/// </summary>
	FrameLayout mDetailContainer;
	/// <summary>
	/// Placeholder shown in the detail pane while nothing is selected; ShowRightPaneInfo
	/// dereferences it, so it may only be called on the tablet path.
	/// </summary>
	FrameLayout mEmptyRightPane;
	int enableReportCount;

    LinearLayout mBtnSettingsGeneral;
	LinearLayout mBtnSettingsNotif;
    LinearLayout mBtnSettingsProv;
    LinearLayout mBtnSettingsTheme;
	LinearLayout mBtnSettingsSync;
	LinearLayout mBtnSettingsServices;
    LinearLayout mBtnSettingsStore;
    LinearLayout mBtnSettingsAbout;
    LinearLayout mBtnSettingsBTLog;

    ImageView mImgMicrosoftStore;


    /// <summary>
    /// Platform.Init and ClaseRestore.RestoreData run before App.settings is read, and SetTheme
    /// runs before SetContentView so the layout inflates with the chosen style.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
		ClaseRestore.RestoreData(this, savedInstanceState);

		var analytics = FirebaseCrashlytics.Instance;

		// When following the system, the stored theme is overwritten with the current system theme
		// so the switch below picks the matching style.
		if (App.settings.themeFromSystem)
			App.settings.theme = ThemeHandler.GetSystemTheme(this);

		// A theme value matching none of the three cases keeps the activity's default theme.
		switch (App.settings.theme)
		{
			case (int)ThemeHandler.Themes.Light:
				SetTheme(Resource.Style.LightTheme);
                break;
            case (int)ThemeHandler.Themes.Dark:
                SetTheme(Resource.Style.DarkTheme);
                break;
            case (int)ThemeHandler.Themes.Blue:
                SetTheme(Resource.Style.BlueTheme);
                // The blue theme colours the status and navigation bars by hand; setting
                // SystemUiVisibility to 0 clears every system UI flag, including any
                // light-status-bar flag.
                if (Window != null)
				{
                    Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                    Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, ThemeHandler.GetAttribColorResource(this, Resource.Attribute.colorPrimaryBlue))));
                    Window.SetNavigationBarColor(new Color(ContextCompat.GetColor(this, ThemeHandler.GetAttribColorResource(this, Resource.Attribute.colorPrimaryDarkBlue))));
                    Window.DecorView.SystemUiVisibility = 0;
				}
                break;
        }
		SetContentView(Resource.Layout.settings_activity_layout);

		enableReportCount = 0;

		App.InitFBCrash(this);

		mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
		SetSupportActionBar(mToolbar);
		SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        
		mToolbarText = FindViewById<TextView>(Resource.Id.toolbar_text);
		mToolbarText.Text = Resources.GetString(Resource.String.settings_string);

        mBtnSettingsGeneral = FindViewById<LinearLayout>(Resource.Id.btnSettingsGeneral);
		mBtnSettingsNotif = FindViewById<LinearLayout>(Resource.Id.btnSettingsNotif);
		mBtnSettingsProv = FindViewById<LinearLayout>(Resource.Id.btnSettingsProv);
        mBtnSettingsTheme = FindViewById<LinearLayout>(Resource.Id.btnSettingsTheme);
        mBtnSettingsSync = FindViewById<LinearLayout>(Resource.Id.btnSettingsSync);
		mBtnSettingsServices = FindViewById<LinearLayout>(Resource.Id.btnSettingsServices);
		mBtnSettingsStore = FindViewById<LinearLayout>(Resource.Id.btnSettingsStore);
        mBtnSettingsAbout = FindViewById<LinearLayout>(Resource.Id.btnSettingsAbout);
        mBtnSettingsBTLog = FindViewById<LinearLayout>(Resource.Id.btnSettingsBTLog);

        mTxtProvTextNum = FindViewById<TextView>(Resource.Id.settings_providers_text2);
		mTxtThemeTextTheme = FindViewById<TextView>(Resource.Id.settings_theme_text2);
        TextView mTxtVersion = FindViewById<TextView>(Resource.Id.settingsAboutTextVersion);

		mImgMicrosoftStore = FindViewById<ImageView>(Resource.Id.imgMicrosoftStore);
 
 
        // On a device for which App.IsDeviceSurfaceDuo is true, the divider is widened to 50
        // pixels. The list scroll view gets width 0 with weight 5, so the LinearLayout sizes it by
        // weight.
        if (App.IsDeviceSurfaceDuo(this))
		{
			View dividerView = FindViewById<View>(Resource.Id.dividerView);

			if (dividerView != null)
				dividerView.LayoutParameters.Width = 50;

			ScrollView mScrollViewRightPane = FindViewById<ScrollView>(Resource.Id.main_list_scrollview);
			LinearLayout.LayoutParams mScrollLayoutParamsLeft = new(0, ViewGroup.LayoutParams.MatchParent, 5F);
			LinearLayout.LayoutParams mScrollLayoutParams = new(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 5F);

			if (mScrollViewRightPane != null)
				mScrollViewRightPane.LayoutParameters = mScrollLayoutParamsLeft;
        }
        mBtnSettingsGeneral.Click += btnSettingsGeneral_Click;
        mBtnSettingsNotif.Click += btnSettingsNotif_Click;
        mBtnSettingsProv.Click += btnSettingsProv_Click;
        mBtnSettingsSync.Click += btnSettingsSync_Click;
		mBtnSettingsServices.Click += btnSettingsServices_Click;
        mBtnSettingsStore.Click += btnSettingsStore_Click;
		mBtnSettingsTheme.Click += btnSettingsTheme_Click;
		mBtnSettingsAbout.Click += btnSettingsAbout_Click;
        mBtnSettingsBTLog.Click += mBtnSettingsBTLog_Click;

        mImgMicrosoftStore.Click += imgMicrosoftStore_Click;

        var appVersion = GetString(Resource.String.SettingsVersionString) + " v." + App.GetVersionNumber(this);
        mTxtVersion.Text = appVersion;

        SetThemeText();
        SetNumProvidersText();

		// The placeholder is hidden at once when a remembered entry will be reopened below.
		if (App.IsTablet(this))
		{
			mDetailContainer = FindViewById<FrameLayout>(Resource.Id.fragment_detail_container);
			mEmptyRightPane = FindViewById<FrameLayout>(Resource.Id.settings_empty_right_pane);

			ShowRightPaneInfo(App.settingSelectedId != -1);
		}

		// OpenSettingsTabletMode sets App.fromTabletSettings. When that flag is set, the entry is
		// replayed through ClickItem and the flag is cleared. Example: on a tablet, a Recreate
		// with id 5 and the flag set calls ClickItem(5), which shows the theme list again. Without
		// the flag, a tablet only reopens the pane, and a phone does nothing.
		if (App.settingSelectedId != -1)
		{
			if (App.fromTabletSettings)
			{
				ClickItem(App.settingSelectedId);
				App.fromTabletSettings = false;
			}
			else if (App.IsTablet(this))
				OpenSettingsTabletMode(App.settingSelectedId);
		}

		#region Abrir página das lojas, se clicado na app

		// A "Setting" extra of "Store" opens the stores entry as if row 4 were tapped; any other
		// value is ignored.
		var data = Intent;
		if (data != null)
		{
			var openSetting = data.GetStringExtra("Setting");

			if (!string.IsNullOrEmpty(openSetting))
			{
				if (openSetting == "Store")
					ClickItem(4);
			}
		}

		#endregion
	}
    /// <summary>
    /// Detaches every handler attached in OnCreate, one for one.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        mBtnSettingsGeneral.Click -= btnSettingsGeneral_Click;
        mBtnSettingsNotif.Click -= btnSettingsNotif_Click;
        mBtnSettingsProv.Click -= btnSettingsProv_Click;
        mBtnSettingsSync.Click -= btnSettingsSync_Click;
        mBtnSettingsServices.Click -= btnSettingsServices_Click;
        mBtnSettingsStore.Click -= btnSettingsStore_Click;
        mBtnSettingsTheme.Click -= btnSettingsTheme_Click;
        mBtnSettingsAbout.Click -= btnSettingsAbout_Click;
        mBtnSettingsBTLog.Click -= mBtnSettingsBTLog_Click;

        mImgMicrosoftStore.Click -= imgMicrosoftStore_Click;
    }

    /// <summary>
    /// Passes permission results to the MAUI platform helpers first so their pending permission
    /// requests can complete.
    /// </summary>
    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
    {
        Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    /// <summary>
    /// Home returns Ok when either App flag is set and Canceled otherwise, with both flags as
    /// extras. It clears the remembered entry so the next visit starts with nothing selected.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
	{
		if (item.ItemId == Android.Resource.Id.Home)
		{
			Intent data = new (this, typeof(SettingsActivity));
            data.PutExtra("themeChanged", App.themeChanged);
            data.PutExtra("refreshMainList", App.refreshMainList);
            SetResult(App.themeChanged || App.refreshMainList ? Result.Ok : Result.Canceled, data);

            App.settingSelectedId = -1;

            Finish();
        }
		return base.OnOptionsItemSelected(item);
	}

	/// <summary>
	/// Same result and reset as the Home button; the base call then finishes the activity.
	/// </summary>
	public override void OnBackPressed()
	{
        Intent data = new (this, typeof(SettingsActivity));
        data.PutExtra("themeChanged", App.themeChanged);
        data.PutExtra("refreshMainList", App.refreshMainList);
        SetResult(App.themeChanged || App.refreshMainList ? Result.Ok : Result.Canceled, data);

		App.settingSelectedId = -1;

		base.OnBackPressed();
	}

	void btnSettingsGeneral_Click(object sender, System.EventArgs args)
	{
		ClickItem(0);
	}

	/// <summary>
	/// Opens the system notification settings for this app. Android O and later take the package
	/// through ExtraAppPackage; older versions get "app_package" and "app_uid" extras.
	/// </summary>
	void btnSettingsNotif_Click(object sender, System.EventArgs args)
	{
		Intent notif = new Intent();

        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            notif.SetAction(Android.Provider.Settings.ActionAppNotificationSettings);
            notif.PutExtra(Android.Provider.Settings.ExtraAppPackage, PackageName);
        }
        else
        {
            notif.SetAction(Android.Provider.Settings.ActionAppNotificationSettings);
            notif.PutExtra("app_package", PackageName);
            notif.PutExtra("app_uid", ApplicationInfo.Uid);
        }

        StartActivity(notif);
	}

    void btnSettingsProv_Click(object sender, System.EventArgs args)
	{
		ClickItem(2);
	}

	void btnSettingsSync_Click(object sender, System.EventArgs args)
	{
        ClickItem(3);
    }

    void btnSettingsServices_Click(object sender, System.EventArgs args)
    {
        ClickItem(6);
	}

	void btnSettingsStore_Click(object sender, System.EventArgs args)
	{
		ClickItem(4);
	}
	void btnSettingsTheme_Click(object sender, System.EventArgs args)
    {
        ClickItem(5);
    }
    void btnSettingsAbout_Click(object sender, System.EventArgs args)
	{

	}
 
    /// <summary>
    /// Opens a fixed web address in whatever app handles ACTION_VIEW.
    /// </summary>
    void imgMicrosoftStore_Click(object sender, System.EventArgs args)
    {
        Intent launchBrowser = new (Intent.ActionView, Android.Net.Uri.Parse("https://www.microsoft.com/store/apps/STORE_APP_ID_PLACEHOLDER"));
        StartActivity(launchBrowser);
    }

    void mBtnSettingsBTLog_Click(object sender, System.EventArgs args)
    {
        ClickItem(7);
    }

    /// <summary>
    /// Stores the position in App.settingSelectedId first, so a recreated activity can restore it.
    /// Positions: 0 general, 2 providers, 3 sync, 4 stores, 5 theme list, 6 services, 7 log. On
    /// phones the request code equals the position, which is how OnActivityResult tells screens
    /// apart; for example, code 2 refreshes the provider summary. Position 5 always shows a dialog
    /// and never starts an activity.
    /// </summary>
    void ClickItem(int position)
	{
		App.settingSelectedId = position;

		if (App.IsTablet(this))
		{
			OpenSettingsTabletMode(position);
			ShowRightPaneInfo(true);
		}
		else
		{
            Intent launchNext = new(this, typeof(SettingsActivityDetail));

			switch (position)
			{
                case 0:
                    launchNext.PutExtra("Setting", "General");
                    StartActivityForResult(launchNext, 0);
					break;


                case 2:
					launchNext.PutExtra("Setting", "Provider");
					StartActivityForResult(launchNext, 2);
					break;

                case 3:
                    launchNext.PutExtra("Setting", "Sync");
                    StartActivityForResult(launchNext, 3);
					break;

				case 4:
					launchNext.PutExtra("Setting", "Store");
					StartActivityForResult(launchNext, 4);
					break;

                case 5:
		            var ft = SupportFragmentManager;
                    var dialogFragment = new DialogListTheme(this);
		            dialogFragment.Show(ft, "list_theme");
                    break;

                case 6:
                    launchNext.PutExtra("Setting", "Services");
                    StartActivityForResult(launchNext, 6);
                    break;

                case 7:
                    launchNext.PutExtra("Setting", "BTLog");
                    StartActivityForResult(launchNext, 7);
                    break;

            }
		}
	}

	/// <summary>
	/// Removes every fragment the manager holds, each in its own commit and including an open theme
	/// dialog, then adds the new fragment to fragment_detail_container and retitles the toolbar.
	/// Only the sync fragment gets the "Sync_Setting" tag that OnActivityResult searches for. A
	/// position with no case leaves the container empty.
	/// </summary>
	public void OpenSettingsTabletMode(int position)
	{
		App.fromTabletSettings = true;
		var ft = SupportFragmentManager;
		foreach (var fragment in ft.Fragments)
		{
			if (fragment != null)
				ft.BeginTransaction().Remove(fragment).Commit();
		}

		switch (position)
		{
            case 0:
                mToolbarText.Text = this.Resources.GetString(Resource.String.general_settings_string);
				ft.BeginTransaction().Add(Resource.Id.fragment_detail_container, new SettingsGeneralFragment()).Commit();
				break;

            case 2:
                mToolbarText.Text = this.Resources.GetString(Resource.String.providers_settings_string);
				ft.BeginTransaction().Add(Resource.Id.fragment_detail_container, new SettingsProviderFragment()).Commit();
				break;

            case 3:
                mToolbarText.Text = this.Resources.GetString(Resource.String.sync_settings_string);
                ft.BeginTransaction().Add(Resource.Id.fragment_detail_container, new SettingsSyncFragment(), "Sync_Setting").Commit();
				break;

			case 4:
                mToolbarText.Text = this.Resources.GetString(Resource.String.stores_settings_string);
                ft.BeginTransaction().Add(Resource.Id.fragment_detail_container, new SettingsStoreFragment()).Commit();
				break;

            // The theme list opens as a dialog, so the toolbar title is left as it was.
            case 5:
                var ft2 = SupportFragmentManager;
                var dialogFragment = new DialogListTheme(this);
                dialogFragment.Show(ft2, "list_theme");
                break;

            case 6:
                mToolbarText.Text = this.Resources.GetString(Resource.String.services_settings_string);
                ft.BeginTransaction().Add(Resource.Id.fragment_detail_container, new SettingsServicesFragment()).Commit();
                break;
        }
	}

	/// <summary>
	/// Code 2 means the provider screen closed, and its selection may have changed. Code 0 with
	/// result 2001 or 2003 goes to the "Sync_Setting" fragment when one exists. For 2003, a final
	/// URL that is empty, unreadable (for example null data or extras) or contains "access_denied"
	/// is passed on as 2001. Otherwise the MSAL continuation helper receives the result before the
	/// fragment does.
	/// </summary>
	protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
	{
		if (requestCode == 2)
		{
            SetNumProvidersText();
        }
		else if (requestCode == 0)
		{
			if ((int)resultCode == 2001 || (int)resultCode == 2003)
			{
                var fragment = SupportFragmentManager.FindFragmentByTag("Sync_Setting");
				if (fragment != null)
				{
                    if ((int)resultCode == 2003)
                    {
                        string redirectUri = string.Empty;
                        try
                        {
                            redirectUri = data.Extras.GetString("com.microsoft.identity.client.finalUrl");
                        }
                        catch
                        {

                        }
                        if (string.IsNullOrEmpty(redirectUri) || redirectUri.Contains("access_denied"))
                            fragment.OnActivityResult(requestCode, 2001, data);
                        else
                        {
                            base.OnActivityResult(requestCode, resultCode, data);
                            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
                            fragment.OnActivityResult(requestCode, (int)resultCode, data);
                        }
                    }
                    else
                        fragment.OnActivityResult(requestCode, (int)resultCode, data);
                }
            }
        }

    }

	/// <summary>
	/// Compares with the stored values before overwriting them, so App.themeChanged reflects only
	/// this call. Example: Light to Dark sets it true; a later Dark to Dark sets it back false.
	/// Recreate always runs and reapplies the theme in OnCreate.
	/// </summary>
	public void SetThemeValue(bool themeFromSystem, int theme)
	{
		bool changedLang = themeFromSystem != App.settings.themeFromSystem || theme != App.settings.theme ? true : false;

        App.settings.themeFromSystem = themeFromSystem;
        App.settings.theme = theme;

        App.themeChanged = changedLang;

        SetThemeText();

        Recreate();
	}


	/// <summary>
	/// The system flag takes precedence over the stored theme; an unrecognised theme value leaves
	/// the text unchanged.
	/// </summary>
	void SetThemeText()
	{
		if (App.settings.themeFromSystem)
			mTxtThemeTextTheme.Text = Resources.GetString(Resource.String.theme_text_system);
		else
		{
			switch (App.settings.theme)
			{
                case (int)ThemeHandler.Themes.Light:
					mTxtThemeTextTheme.Text = Resources.GetString(Resource.String.theme_text_light);
                    break;
                case (int)ThemeHandler.Themes.Dark:
                    mTxtThemeTextTheme.Text = Resources.GetString(Resource.String.theme_text_dark);
                    break;
                case (int)ThemeHandler.Themes.Blue:
                    mTxtThemeTextTheme.Text = Resources.GetString(Resource.String.theme_text_blue);
                    break;
            }
        }
	}

	/// <summary>
	/// Counts the selected trackers. Example: 3 gives "3 " plus providers_numchecked, 1 uses
	/// providers_checked, and 0 shows providers_none. Any culture string containing "pl" puts the
	/// label before the number instead.
	/// </summary>
	public void SetNumProvidersText()
	{
        FilteredClaseDeliversDBCollection newFilteredListTracker = new (ClaseTrackersList.ListTrackersDB(false, true), false);
        int numProvidersChecked = newFilteredListTracker.CountSelected();

        if (App.currentCulture.Contains("pl"))  //A gramática do polaco é diferente
			mTxtProvTextNum.Text = numProvidersChecked > 0 
                ? numProvidersChecked == 1 ? Resources.GetString(Resource.String.providers_checked) + " " + numProvidersChecked : Resources.GetString(Resource.String.providers_numchecked) + " " + numProvidersChecked
                : Resources.GetString(Resource.String.providers_none);
		else
            mTxtProvTextNum.Text = numProvidersChecked > 0 
                ? numProvidersChecked == 1 ? numProvidersChecked.ToString() + " " + Resources.GetString(Resource.String.providers_checked) : numProvidersChecked.ToString() + " " + Resources.GetString(Resource.String.providers_numchecked)
                : Resources.GetString(Resource.String.providers_none);
	}

	/// <summary>
	/// true hides the placeholder because a detail fragment fills the pane; false shows it.
	/// </summary>
	void ShowRightPaneInfo(bool enabled)
	{
		mEmptyRightPane.Visibility = enabled ? ViewStates.Gone : ViewStates.Visible;
	}
}
