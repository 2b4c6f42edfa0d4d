/*
 * Shows one settings screen on phones. OnCreate reads the "Setting" extra sent by
 * SettingsActivity.ClickItem, titles the toolbar and adds the matching fragment under a tag. The
 * tags let OnActivityResult hand sign-in results to the "Sync_Setting" fragment and let SetSwipe
 * reach the "General_Setting" fragment. Home and Back clear App.settingSelectedId so the list
 * reopens with nothing selected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

namespace Packages_Tracker;

[Activity(Label = "", Theme = "@style/LightTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser)]
public class SettingsActivityDetail : AppCompatActivity
{
	/// <summary>Request code of the widget configurations opening the store page.</summary>
	public const int WIDGET_STORE_CONFIG = 100;

	AndroidX.AppCompat.Widget.Toolbar mToolbar;
	TextView mToolbarText;

	protected override void OnCreate(Bundle savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
		ClaseRestore.RestoreData(this, savedInstanceState);

		// Finish does not stop OnCreate, so the rest of the setup still runs before the activity
		// closes.
		if (App.IsTablet(this))
			Finish();

		if (App.settings.themeFromSystem)
			App.settings.theme = ThemeHandler.GetSystemTheme(this);

		// Uses the raw values 0, 1 and 2 rather than the ThemeHandler.Themes names; any other
		// value keeps the LightTheme set in the attribute.
		switch (App.settings.theme)
		{
			case 0:
				SetTheme(Resource.Style.LightTheme);
                break;
            case 1:
                SetTheme(Resource.Style.DarkTheme);
                break;
            case 2:
                SetTheme(Resource.Style.BlueTheme);
                break;
        }

        SetContentView(Resource.Layout.settings_activity_layout_detail);

		mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
		SetSupportActionBar(mToolbar);
		SupportActionBar.SetDisplayHomeAsUpEnabled(true);
		mToolbarText = FindViewById<TextView>(Resource.Id.toolbar_text);

        #region Fragments

        var ft = SupportFragmentManager;
        // Fragments are added only on first creation, because after recreation the manager
        // restores them and adding again would stack duplicates. An unknown or missing extra adds
        // nothing and leaves the title empty.
        if (savedInstanceState == null)
        {
            string selectedSetting = Intent.GetStringExtra("Setting");
            switch (selectedSetting)
            {
                case "General":
                    mToolbarText.Text = this.Resources.GetString(Resource.String.general_settings_string);
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsGeneralFragment(), "General_Setting").Commit();
                    break;

                case "Provider":
                    mToolbarText.Text = this.Resources.GetString(Resource.String.providers_settings_string);
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsProviderFragment(), "Provider_Setting").Commit();
                    break;

                case "Sync":    //Sync
                    mToolbarText.Text = this.Resources.GetString(Resource.String.sync_settings_string);
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsSyncFragment(), "Sync_Setting").Commit();
                    break;

                case "Store":
                    mToolbarText.Text = this.Resources.GetString(Resource.String.stores_settings_string);
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsStoreFragment(), "Store_Setting").Commit();
                    break;

                case "Services":
                    mToolbarText.Text = this.Resources.GetString(Resource.String.services_settings_string);
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsServicesFragment(), "Services_Setting").Commit();
                    break;

                case "BTLog":
                    mToolbarText.Text = "Background Task Log";
                    ft.BeginTransaction().Add(Resource.Id.content_detail_frame, new SettingsBTLogFragment(), "BTLog_Setting").Commit();
                    break;
            }
        }

        #endregion
	}

	public override bool OnOptionsItemSelected(IMenuItem item)
	{
		if (item.ItemId == Android.Resource.Id.Home)
		{
            App.settingSelectedId = -1;

            Finish();
        }

		return base.OnOptionsItemSelected(item);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Code 0 with result 2001 or 2003 follows the same routing as
	/// SettingsActivity.OnActivityResult. Any other result reaches the MSAL continuation helper
	/// first, and then goes to the "Sync_Setting" fragment with the request code replaced by 9001.
	/// Both paths do nothing when that fragment is absent.
	/// </summary>
	protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
    {
        if (requestCode == 0 && ((int)resultCode == 2001 || (int)resultCode == 2003))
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
                        Microsoft.Identity.Client.AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
                        fragment.OnActivityResult(requestCode, (int)resultCode, data);
                    }
                }
                else
                    fragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }
        else
        {
            //Necessário para a autenticação
            var fragment = SupportFragmentManager.FindFragmentByTag("Sync_Setting");
            if (fragment != null)
            {
                base.OnActivityResult(requestCode, resultCode, data);
                Microsoft.Identity.Client.AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
                fragment.OnActivityResult(9001, (int)resultCode, data);
            }
        }
    }

	/// <summary>
	/// Finishes without calling the base or setting a result, so the caller receives Canceled.
	/// </summary>
	public override void OnBackPressed()
	{
		App.settingSelectedId = -1;

		Finish();
	}

    /// <summary>
    /// Passes the call to the general fragment when it is present. A missing tag or another
    /// fragment type does nothing, and any exception is swallowed.
    /// </summary>
    public void SetSwipe()
    {
        var ft = SupportFragmentManager;

        try
        {
            var sf = ft.FindFragmentByTag("General_Setting") as SettingsGeneralFragment;
            if (sf != null)
                sf.SetSwipe();
        }
        catch
        {

        }
    }
}
