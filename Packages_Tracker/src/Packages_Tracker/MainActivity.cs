using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The app's start: it loads the shared state (settings, store, fonts, culture, purchases),
    /// applies the theme and hosts the main list. Its toolbar shows the sync, backup and shop
    /// imports while they run, and the count of packages selected for deleting.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, Theme = "@style/AppTheme", Exported = true)]
    public class MainActivity : AppCompatActivity
    {
        public const int REQUEST_DETAIL = 0;
        public const int REQUEST_ADD = 1;
        public const int REQUEST_SETTINGS = 2;

        AndroidX.AppCompat.Widget.Toolbar mToolbar;
        TextView mToolbarText;
        LinearLayout mLayoutSync;
        LinearLayout mLayoutIconBackup;
        LinearLayout mLayoutIconUpdateAmazon;
        LinearLayout mLayoutIconUpdateEbay;
        IMenu mMenu;

        MainActivityFragment mainFragment;

        /// <summary>Packages are being selected (for deleting) instead of opened.</summary>
        public bool isMultiSelect;
        private readonly List<ClaseDeliverTracker> selectedPackages = new List<ClaseDeliverTracker>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            // A recreation rebuilds the lost state there; a fresh start loads it here. The main
            // list's fragment loads the packages.
            ClaseRestore.RestoreData(this, savedInstanceState);
            if (savedInstanceState == null)
            {
                App.settings ??= new Settings(this);
                ClaseDB.InitializeDB();
                App.mFont = Android.Graphics.Typeface.CreateFromAsset(Assets, "GoogleSans-Regular.ttf");
                App.mFontBold = Android.Graphics.Typeface.CreateFromAsset(Assets, "GoogleSans-Bold.ttf");
                App.currentCulture = Helpers.GetCurrentCulture(this);
                App.currentActivity = this;
                App.CheckStorePurchases(this);
            }

            // Started from a notification, a widget's row or a shortcut.
            App.idIntent = Intent?.GetStringExtra("id");
            App.widgetIDIntent = Intent?.GetStringExtra("idWidget");
            App.shortcutIntent = Intent?.GetStringExtra("shortcut");

            ThemeHandler.SetActivityTheme(this);
            SetContentView(Resource.Layout.activity_main);

            mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbarText = FindViewById<TextView>(Resource.Id.toolbar_text);
            mToolbarText.Text = Resources.GetString(Resource.String.app_name);
            mToolbarText.Typeface = App.mFontBold;

            mLayoutSync = FindViewById<LinearLayout>(Resource.Id.layoutSync);
            mLayoutIconBackup = FindViewById<LinearLayout>(Resource.Id.layoutIconBackup);
            mLayoutIconUpdateAmazon = FindViewById<LinearLayout>(Resource.Id.layoutIconUpdateAmazon);
            mLayoutIconUpdateEbay = FindViewById<LinearLayout>(Resource.Id.layoutIconUpdateEbay);
            LayoutSyncVisibility(false);
            LayoutIconBackupVisibility(ViewStates.Gone);
            LayoutIconUpdateAmazonVisibility(ViewStates.Gone);
            LayoutIconUpdateEbayVisibility(ViewStates.Gone);

            mainFragment = new MainActivityFragment(this);
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.main_fragment_container, mainFragment).Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            App.currentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_main, menu);
            mMenu = menu;
            SetMultiSelectMenu();
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuMainSettings:
                    StartActivityForResult(new Intent(this, typeof(SettingsActivity)), REQUEST_SETTINGS);
                    return true;
                case Resource.Id.menuMainSort:
                    new DialogListSort(this).Show(SupportFragmentManager, "dialog_sort");
                    return true;
                case Resource.Id.menuMainDelete:
                    DeletePackages();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Back from the detail, the add or the settings: a new theme recreates the screen, else
        /// the list and the ad are shown again as the settings now say.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            App.currentActivity = this;
            bool themeChanged = App.themeChanged || (data?.GetBooleanExtra("themeChanged", false) ?? false);
            bool refreshMainList = App.refreshMainList || (data?.GetBooleanExtra("refreshMainList", false) ?? false);
            App.themeChanged = false;
            App.refreshMainList = false;
            if (themeChanged)
            {
                Recreate();
                return;
            }
            if (refreshMainList)
                mainFragment?.UpdateList();
            mainFragment?.ShowAdView();
            mainFragment?.SetImgNoPackagesVisibility(true);
        }

        public override void OnBackPressed()
        {
            if (isMultiSelect)
                EndMultiSelect();
            else
                base.OnBackPressed();
        }

        /// <summary>Opens the package at this position of the list.</summary>
        public void OpenPackage(int position)
        {
            App.deliver = mainFragment.mAdapter.GetItem(position);
            App.deliver.filterCourier = -1;
            if (App.IsTablet(this))
                OpenPackageTabletMode();
            else
                StartActivityForResult(new Intent(this, typeof(PackageDetailActivity)), REQUEST_DETAIL);
        }

        /// <summary>On a tablet the package (App.deliver) opens beside the list.</summary>
        public void OpenPackageTabletMode()
        {
            App.deliver.SetOpened();
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.detail_fragment_container, new PackageDetailActivityFragment(this, App.deliver))
                .Commit();
        }

        /// <summary>
        /// Selects the package at this position (select), or selects/unselects it; the
        /// selection ends when nothing is left selected.
        /// </summary>
        public void MultiSelect(int position, bool select = false)
        {
            ClaseDeliverTracker deliver = mainFragment.mAdapter.GetItem(position);
            if (!selectedPackages.Contains(deliver))
                selectedPackages.Add(deliver);
            else if (!select)
                selectedPackages.Remove(deliver);
            isMultiSelect = selectedPackages.Count > 0;
            SetMultiSelectMenu();
            mainFragment.AddFabShow(!isMultiSelect);
            mainFragment.mAdapter.NotifyDataSetChanged();
        }

        public bool IsSelected(ClaseDeliverTracker deliver) => selectedPackages.Contains(deliver);

        /// <summary>Asks, then deletes the selected packages.</summary>
        public void DeletePackages()
        {
            if (selectedPackages.Count == 0)
                return;
            new Android.App.AlertDialog.Builder(this)
                .SetTitle(Resource.String.menu_delete)
                .SetMessage(Resource.String.delete_packages_warning)
                .SetPositiveButton(Resource.String.ok, (o, e) =>
                {
                    App.deliverCollection.RemovePackages(selectedPackages.ToList());
                    EndMultiSelect();
                })
                .SetNegativeButton(Resource.String.cancel, (o, e) => EndMultiSelect())
                .Show();
        }

        private void EndMultiSelect()
        {
            selectedPackages.Clear();
            isMultiSelect = false;
            SetMultiSelectMenu();
            mainFragment.AddFabShow(true);
            mainFragment.SetImgNoPackagesVisibility(true);
        }

        /// <summary>While selecting, the toolbar shows the count and the delete button.</summary>
        private void SetMultiSelectMenu()
        {
            mMenu?.FindItem(Resource.Id.menuMainDelete)?.SetVisible(isMultiSelect);
            mMenu?.FindItem(Resource.Id.menuMainSort)?.SetVisible(!isMultiSelect);
            if (mToolbarText != null)
                mToolbarText.Text = isMultiSelect
                    ? selectedPackages.Count + " " + Resources.GetString(Resource.String.selected_packages)
                    : Resources.GetString(Resource.String.app_name);
        }

        /// <summary>Adds the tracking numbers from the clipboard (one a line) through the add screen.</summary>
        public void ClipboardAdd(string numSeguimiento)
        {
            string[] numbers = numSeguimiento.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Distinct().ToArray();
            var intent = new Intent(this, typeof(AddPackageActivity));
            intent.PutExtra("numSeguimiento", numbers);
            StartActivityForResult(intent, REQUEST_ADD);
        }

        /// <summary>The list is sorted again with the sort just saved in the settings.</summary>
        public void SetSort()
        {
            mainFragment.UpdateList();
        }

        /// <summary>Keeps the main list's filter (a state filter, or a carrier from App.maxElementsFilter on) and shows that subset.</summary>
        public void SetFilter(int filter, string text, string provFix)
        {
            App.settings.listElementVisible = filter;
            App.settings.listElementVisibleString = text;
            App.settings.listElementVisibleFixString = provFix;
            mainFragment.UpdateList();
        }

        public void LayoutSyncVisibility(bool syncing)
        {
            mLayoutSync.Visibility = syncing ? ViewStates.Visible : ViewStates.Gone;
        }

        public void LayoutIconBackupVisibility(ViewStates visibility)
        {
            mLayoutIconBackup.Visibility = visibility;
        }

        public void LayoutIconUpdateAmazonVisibility(ViewStates visibility)
        {
            mLayoutIconUpdateAmazon.Visibility = visibility;
        }

        public void LayoutIconUpdateEbayVisibility(ViewStates visibility)
        {
            mLayoutIconUpdateEbay.Visibility = visibility;
        }
    }
}
