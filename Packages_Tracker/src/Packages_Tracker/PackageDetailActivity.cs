/*
 * Shows one package on its own screen. OnCreate restores the app's state, picks the theme from the
 * settings, takes App.deliver and marks it opened, then builds the toolbar, the ad banner and the
 * bottom bar and adds PackageDetailActivityFragment, which holds the pages. The activity and the
 * fragment call each other: the fragment asks for ShowAdView and SetNavigationBottomBar, and the
 * filter dialog here pushes the chosen carrier into the fragment's pages. The chosen carrier lives
 * in deliver.filterCourier, -1 meaning all carriers.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Dialog;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The phone's detail of App.deliver: it hosts PackageDetailActivityFragment and owns the app
    /// bar, the ad banner and the bottom navigation bar; its menu opens the package's information
    /// and, for a package with several carriers, the carrier filter.
    /// </summary>
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser)]
    public class PackageDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Taken from App.deliver in OnCreate; the fragment is given the same reference.
        /// </summary>
        public ClaseDeliverTracker deliver;

        private PackageDetailActivityFragment mFragment;

        AndroidX.AppCompat.Widget.Toolbar mToolbar;
        TextView mToolbarText;
        AppBarLayout mAppBarLayout;
        BottomNavigationView mBottomNavigationView;
        AdView mAdView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            ClaseRestore.RestoreData(this, savedInstanceState);

            // The system theme is read on every create and written into the settings, so the
            // switch below sees it.
            if (App.settings.themeFromSystem)
                App.settings.theme = ThemeHandler.GetSystemTheme(this);
            // SetTheme comes before SetContentView so the inflated views take the theme; a value
            // matching none of the three cases keeps the activity's declared AppTheme.
            switch (App.settings.theme)
            {
                case ClaseSettings.THEME_LIGHT:
                    SetTheme(Resource.Style.AppTheme);
                    break;
                case ClaseSettings.THEME_DARK:
                    SetTheme(Resource.Style.AppTheme_Dark_Theme);
                    break;
                case ClaseSettings.THEME_BLACK:
                    SetTheme(Resource.Style.AppTheme_Black_Theme);
                    break;
            }

            SetContentView(Resource.Layout.activity_package_detail);

            // Without a package (the app's state was lost) there is nothing to show.
            deliver = App.deliver;
            if (deliver == null)
            {
                Finish();
                return;
            }

            // Done on every create, recreations after rotation included.
            deliver.SetOpened();

            mToolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            // The up arrow arrives as Android.Resource.Id.Home, which finishes this activity.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            mToolbarText = FindViewById<TextView>(Resource.Id.toolbar_text);
            mToolbarText.Text = deliver.nombreLong;

            mAppBarLayout = FindViewById<AppBarLayout>(Resource.Id.detail_appbar);
            mAdView = FindViewById<AdView>(Resource.Id.detail_adview);
            mBottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.detail_bottom_navigation);
            mBottomNavigationView.InflateMenu(Resource.Menu.detailnavigationmenu);

            // The fragment calls back ShowAdView and SetNavigationBottomBar while it builds its
            // view, so the bar and the field must be set before the commit.
            mFragment = new PackageDetailActivityFragment(this, deliver);
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.detail_fragment_container, mFragment).Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The carriers' web and captcha dialogs open over this activity during an update.
            App.currentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.detailmenu, menu);
            // The filter is offered only with two or more carriers; with one there is nothing to
            // choose.
            menu.FindItem(Resource.Id.item_detail_filter).SetVisible(deliver.DeliverTracker.Count > 1);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                case Resource.Id.item_detail_info:
                    new DialogPackageDetailInfo(deliver).Show(SupportFragmentManager, "package_info");
                    return true;
                case Resource.Id.item_detail_filter:
                    ShowFiltersDialog();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>The banner shows only without a purchase.</summary>
        public void ShowAdView()
        {
            // Either purchase hides the banner, and then no ad request is made.
            bool hideAd = App.settings.isLocalEnabled || App.settings.isLocalProEnabled;
            mAdView.Visibility = hideAd ? ViewStates.Gone : ViewStates.Visible;
            if (!hideAd)
                mAdView.LoadAd(new AdRequest.Builder().Build());
        }

        /// <summary>Shows the list page's item checked, with its listener going to the fragment's pager.</summary>
        public void SetNavigationBottomBar()
        {
            IMenu menu = mBottomNavigationView.Menu;
            menu.FindItem(Resource.Id.item_list).SetVisible(true);
            menu.FindItem(Resource.Id.item_map).SetVisible(true);
            menu.FindItem(Resource.Id.item_list).SetChecked(true);
            // The listener is built with mFragment, so this must run after that field is set in
            // OnCreate.
            mBottomNavigationView.SetOnNavigationItemSelectedListener(new PackageDetailBottomNavigationViewItemSelectedListener(mFragment));
            AppBarLayoutSetExpanded(true);
        }

        /// <summary>Checks the item of the tab saved in App.packageDetailSelectedTab.</summary>
        public void SetNavigationButtonCheckedFromRotation()
        {
            IMenu menu = mBottomNavigationView.Menu;
            // Tab indices 0, 1 and 2 map to list, map and web; with any other saved index the loop
            // checks no item.
            int[] items = { Resource.Id.item_list, Resource.Id.item_map, Resource.Id.item_web };
            for (int i = 0; i < items.Length; i++)
                menu.FindItem(items[i]).SetChecked(i == App.packageDetailSelectedTab);
        }

        public void AppBarLayoutSetExpanded(bool expanded)
        {
            mAppBarLayout.SetExpanded(expanded);
        }

        public IMenu GetBottomNavigationMenu()
        {
            return mBottomNavigationView.Menu;
        }

        /// <summary>
        /// Row 0 shows every carrier and row n the carrier DeliverTracker[n - 1]; OK applies the
        /// choice to the list and web pages and marks the map to be redrawn.
        /// </summary>
        private void ShowFiltersDialog()
        {
            // Inflated with no parent because the dialog hosts the view.
            View view = LayoutInflater.Inflate(Resource.Layout.dialog_detail_filters, null);
            RecyclerView mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvDetailFilters);
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            // Row 0 is the "show all" row, so each carrier's row is its index in DeliverTracker
            // plus one.
            List<ClaseDetailFilter> items = new List<ClaseDetailFilter>
            {
                new ClaseDetailFilter(Resources.GetString(Resource.String.txt_show_all_couriers), Resource.Drawable.trackers_package_all)
            };
            foreach (ClaseDeliverParser parser in deliver.DeliverTracker)
            {
                // The state text is null when the parser has no current state; any non-zero error
                // code marks the row as failed.
                items.Add(new ClaseDetailFilter(parser.nombreProv, parser.numSeguimiento, parser.GetClaseEstadoActual()?.estado, parser.error != 0,
                    Converters.GetColorFromString(parser.providerColorBackground), Converters.GetColorFromString(parser.providerColorForeground)));
            }

            DetailListFiltersAdapter adapter = new DetailListFiltersAdapter(this, items, deliver.filterCourier);
            mRecyclerView.SetAdapter(adapter);

            new MaterialAlertDialogBuilder(this)
                .SetTitle(Resources.GetString(Resource.String.providers_settings_string))
                .SetView(view)
                .SetPositiveButton(Resources.GetString(Resource.String.ok), (o, e) =>
                {
                    // The row index minus one: row 0 gives -1 (all carriers), row 2 gives 1, the
                    // second carrier in DeliverTracker.
                    deliver.filterCourier = adapter.mItemIndex - 1;
                    // The list and web pages take the new filter at once; DeliverChanged follows
                    // them.
                    mFragment.PageDetailListSetFilters();
                    mFragment.PageDetailWebSetFilters();
                    mFragment.DeliverChanged();
                })
                .SetNegativeButton(Resources.GetString(Resource.String.cancel), (o, e) => { })
                .Show();
        }
    }
}
