/*
 * Shows one tracked delivery as three swipeable pages (a status list, a map and a web page) in a
 * CustomViewPager whose page positions are the PAGE_DETAIL_* constants. On phones the hosting
 * PackageDetailActivity owns the bottom navigation, ad view and app bar, and this fragment calls
 * into it. On tablets the fragment inflates its own bottom navigation and ad banner inside
 * MainActivity. A pending tab index in App.packageDetailSelectedTab (-1 when none) is applied when
 * the view is created and then cleared. FixScrollingFooterBehavior sets a scrolling view's bottom
 * padding to how far its AppBarLayout can still scroll.
 */
using System;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;

using AndroidX.ViewPager.Widget;

using Google.Android.Material.AppBar;
using Google.Android.Material.BottomNavigation;

using static Android.Widget.AdapterView;
using AndroidX.Fragment.App;

using Classes;

namespace Packages_Tracker
{
    public class PackageDetailActivityFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// The tracked delivery shared by all three pages; SetupViewPager builds each page from
        /// this same instance.
        /// </summary>
        private ClaseDeliverTracker deliver;
        /// <summary>
        /// Each non-default constructor sets one of these two hosts. The phone path of OnCreateView
        /// and SetupViewPager dereferences packageDetailActivity, and the tablet path dereferences
        /// mainActivity.
        /// </summary>
        private PackageDetailActivity packageDetailActivity;
        private MainActivity mainActivity;

        private PageDetailList pageDetailList;
        public PageDetailMap pageDetailMap;
        private PageDetailWeb pageDetailWeb;

        public CustomViewPager mViewPager;

        private BottomNavigationView mBottomNavigationView;
        private IMenuItem bottomitem_list;
        private IMenuItem bottomitem_map = null;

        private LinearLayout mLinearAdBottom;

        /// <summary>
        /// Set only by the parameterless constructor, which the framework uses when it recreates a
        /// fragment. OnCreateView then returns null, so no pages are built without a delivery.
        /// </summary>
        private bool defaultConstructor = false;

        /// <summary>
        /// Page positions in the pager. They must match the order in which SetupViewPager adds the
        /// pages: list, map, web.
        /// </summary>
        const int PAGE_DETAIL_LIST = 0;
        const int PAGE_DETAIL_MAP = 1;
        const int PAGE_DETAIL_WEB = 2;

        public PackageDetailActivityFragment()
        {
            defaultConstructor = true;
        }

        /// <summary>
        /// Tablet host: SetupViewPager uses this activity's SupportFragmentManager, and the tablet
        /// branch of OnCreateView builds the fragment's own navigation bar.
        /// </summary>
        public PackageDetailActivityFragment(MainActivity activity, ClaseDeliverTracker deliver)
        {
            this.mainActivity = activity;
            this.deliver = deliver;

            defaultConstructor = false;
        }

        /// <summary>
        /// Phone host: OnCreateView hands the bottom bar, ad view and app bar state to this
        /// activity.
        /// </summary>
        public PackageDetailActivityFragment(PackageDetailActivity activity, ClaseDeliverTracker deliver)
        {
            this.packageDetailActivity = activity;
            this.deliver = deliver;

            defaultConstructor = false;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (defaultConstructor == false)
            {
                var view = inflater.Inflate(Resource.Layout.packagedetailsactivityfragmentlayout, container, false);

                mViewPager = view.FindViewById<CustomViewPager>(Resource.Id.viewpager);
                // The pages must exist before the tab restore below calls SetCurrentItem.
                SetupViewPager(mViewPager);

                mLinearAdBottom = view.FindViewById<LinearLayout>(Resource.Id.linearAdmobBannerBottom);

                // Phone layout: the in-fragment banner is hidden, and the activity shows its own
                // ad view and bottom bar instead.
                if (App.IsTablet(Context) == false)
                {
                    mLinearAdBottom.Visibility = ViewStates.Gone;
                    packageDetailActivity.ShowAdView();

                    packageDetailActivity.SetNavigationBottomBar();

                    // Restores a tab remembered across a rotation; only the list tab leaves the
                    // app bar expanded. Resetting to -1 stops a later view creation from applying
                    // the tab again.
                    if (App.packageDetailSelectedTab != -1)
                    {
                        packageDetailActivity.SetNavigationButtonCheckedFromRotation();
                        mViewPager.SetCurrentItem(App.packageDetailSelectedTab, true);

                        if (App.packageDetailSelectedTab == PAGE_DETAIL_LIST) packageDetailActivity.AppBarLayoutSetExpanded(true);
                        else packageDetailActivity.AppBarLayoutSetExpanded(false);

                        App.packageDetailSelectedTab = -1;
                    }
                }
                else
                {
                    mLinearAdBottom.Visibility = ViewStates.Visible;

                    mBottomNavigationView = view.FindViewById<BottomNavigationView>(Resource.Id.detailNavigationView);
                    mBottomNavigationView.InflateMenu(Resource.Menu.detailnavigationmenu);

                    // Caches the list and map items (menu positions 0 and 1) before
                    // SetNavigationBottomBar resets the bar to the list page.
                    OnCreateBottomNavigationMenu();
                    SetNavigationBottomBar();

                    // Converts 5 dp to pixels, rounded to nearest. At density 2.0, 5*2+0.5 = 10.5
                    // truncates to 10. At density 2.625 the result is 13.625, which truncates to
                    // 13.
                    float dpSize = base.Resources.DisplayMetrics.Density;
                    int pixels = (int)(5f * dpSize + 0.5f);
                    mViewPager.SetPadding(pixels, pixels, pixels, pixels);

                    mBottomNavigationView.SetOnNavigationItemSelectedListener(new PackageDetailBottomNavigationViewItemSelectedListener(this));

                    // Runs after SetNavigationBottomBar, so a pending tab overrides the list
                    // default. All three items are unchecked, the stored one is checked, and the
                    // pager moves to it.
                    if (App.packageDetailSelectedTab != -1)
                    {
                        var menu = mBottomNavigationView.Menu;
                        menu.FindItem(Resource.Id.item_list).SetChecked(false);
                        menu.FindItem(Resource.Id.item_map).SetChecked(false);
                        menu.FindItem(Resource.Id.item_web).SetChecked(false);

                        switch (App.packageDetailSelectedTab)
                        {
                            case PAGE_DETAIL_LIST:
                                menu.FindItem(Resource.Id.item_list).SetChecked(true);
                                break;
                            case PAGE_DETAIL_MAP:
                                menu.FindItem(Resource.Id.item_map).SetChecked(true);
                                break;
                            case PAGE_DETAIL_WEB:
                                menu.FindItem(Resource.Id.item_web).SetChecked(true);
                                break;
                        }

                        mViewPager.SetCurrentItem(App.packageDetailSelectedTab, true);
                        App.packageDetailSelectedTab = -1;
                    }

                    // The cast assumes the pager's parent gives it margin layout parameters.
                    // Converters.GetPixelsFromDps turns the 56 dp bottom margin into pixels.
                    ViewGroup.MarginLayoutParams p = (ViewGroup.MarginLayoutParams)mViewPager.LayoutParameters;
                    p.SetMargins(0, 0, 0, Converters.GetPixelsFromDps(Context, 56));
                    mViewPager.LayoutParameters = p;
                }

                return view;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a bottom navigation menu id to a pager page; any other id is ignored. For the map,
        /// a page flagged as changed (see DeliverChanged) reruns OnMapReady; otherwise
        /// ZoomOnMapPoint is called without coordinates.
        /// </summary>
        public void BottomNavigationViewNavigate(int itemID)
        {
            switch (itemID)
            {
                case Resource.Id.item_list:
                    mViewPager.SetCurrentItem(PAGE_DETAIL_LIST, true);
                    break;

                case Resource.Id.item_map:
                    if (pageDetailMap.IsChanged()) pageDetailMap.OnMapReady();
                    else pageDetailMap.ZoomOnMapPoint();

                    mViewPager.SetCurrentItem(PAGE_DETAIL_MAP, true);
                    break;

                case Resource.Id.item_web:
                    mViewPager.SetCurrentItem(PAGE_DETAIL_WEB, true);
                    break;
            }
        }

        public int GetViewPagerCurrentItem()
        {
            return mViewPager.CurrentItem;
        }

        public async Task PageDetailListUpdateDeliver()
        {
            await pageDetailList.UpdateDeliver();
        }

        public void ViewPagerSetItem(int position)
        {
            mViewPager.SetCurrentItem(position, true);
        }

        /// <summary>
        /// Marks the map as stale so that the next map selection in BottomNavigationViewNavigate
        /// reruns OnMapReady. Does nothing before SetupViewPager has created the map page.
        /// </summary>
        public void DeliverChanged()
        {
            if (pageDetailMap != null) pageDetailMap.SetIsChanged(true);
        }

        /// <summary>
        /// Fills in coordinates for each state that has a place name but a latitude or longitude of
        /// exactly 0.0; for example, (40.4, 0.0) is looked up again. Lookups are awaited one after
        /// another. The collection is saved once at the end, and only if at least one lookup was
        /// made.
        /// </summary>
        private async void GetLocationPoints()
        {
            bool save = false;

            foreach (ClaseDeliverParser del in deliver.DeliverTracker)
            {
                foreach (ClaseEstado d in del.estados)
                {
                    if (string.IsNullOrEmpty(d.lugar) == false)
                    {
                        if (d.lugarLat == 0.0 || d.lugarLong == 0.0)
                        {
                            save = true;
                            d.ChangeEstado(await del.GetCoordinatesFromLugar(d.fecha, d.lugar));
                        }
                    }
                }
            }

            if (save) App.deliverCollection.SaveData(true);
        }

        public void PageDetailListSetFilters()
        {
            pageDetailList.SetFilters();
        }

        public void PageDetailWebSetFilters()
        {
            pageDetailWeb.SetFilters();
        }

        /// <summary>
        /// Builds the three pages over the same delivery and adds them as list, map, web, which the
        /// PAGE_DETAIL_* positions rely on. The fragment manager and list host come from
        /// mainActivity on tablets and from packageDetailActivity on phones.
        /// </summary>
        private void SetupViewPager(ViewPager viewPager)
        {
            DetailViewPagerAdapter adapter;
            if (App.IsTablet(Context))
            {
                adapter = new DetailViewPagerAdapter(mainActivity.SupportFragmentManager);

                pageDetailList = new PageDetailList(deliver, mainActivity);
            }
            else
            {
                adapter = new DetailViewPagerAdapter(packageDetailActivity.SupportFragmentManager);

                pageDetailList = new PageDetailList(deliver, packageDetailActivity);
            }

            pageDetailMap = new PageDetailMap(deliver);

            adapter.AddFragment(pageDetailList);
            adapter.AddFragment(pageDetailMap);

            pageDetailWeb = new PageDetailWeb(deliver);

            adapter.AddFragment(pageDetailWeb);

            viewPager.Adapter = adapter;
        }

        /// <summary>
        /// Resets the fragment's own bottom bar to the list page. OnCreateView assigns that bar
        /// only in its tablet branch. On phones the app bar is also expanded.
        /// </summary>
        public void SetNavigationBottomBar()
        {
            var menu = mBottomNavigationView.Menu;
            menu.FindItem(Resource.Id.item_list).SetVisible(true);
            menu.FindItem(Resource.Id.item_map).SetVisible(true);
            menu.FindItem(Resource.Id.item_list).SetChecked(true);
            mViewPager.SetCurrentItem(PAGE_DETAIL_LIST, true);

            if (App.IsTablet(Activity) == false) packageDetailActivity.AppBarLayoutSetExpanded(true);
        }

        /// <summary>
        /// Caches the first two items of the inflated menu by position: list at 0 and map at 1.
        /// </summary>
        private void OnCreateBottomNavigationMenu()
        {
            IMenu menu = mBottomNavigationView.Menu;
            bottomitem_list = menu.GetItem(0);
            bottomitem_map = menu.GetItem(1);
        }

        /// <summary>
        /// position indexes the delivery's states sorted newest first by fecha, so position 0 is
        /// the latest state. A state counts as located when either coordinate is non-zero. In that
        /// case the map item is checked, the pager moves to the map, and the map zooms to that
        /// point. A position outside the list throws and is only logged.
        /// </summary>
        public void ClickDetailItem(int position)
        {
            try
            {
                ClaseEstado estado = deliver.estados.OrderByDescending(o => o.fecha).ToList()[position];
                if (estado.lugarLat != 0 || estado.lugarLong != 0)
                {
                    IMenu menu;
                    // On phones the menu belongs to the hosting activity, and the app bar is
                    // collapsed before the map is shown.
                    if (App.IsTablet(Context) == false)
                    {
                        menu = packageDetailActivity.GetBottomNavigationMenu();

                        packageDetailActivity.AppBarLayoutSetExpanded(false);
                    }
                    else
                    {
                        menu = mBottomNavigationView.Menu;
                    }

                    menu.FindItem(Resource.Id.item_map).SetChecked(true);
                    mViewPager.SetCurrentItem(PAGE_DETAIL_MAP, true);
                    pageDetailMap.ZoomOnMapPoint(estado.lugarLat, estado.lugarLong);
                }

            }
            catch (Exception ex)
            {
                Log.Debug("ClickDetailItem", ex.ToString());
            }
        }
    }

    /// <summary>
    /// CoordinatorLayout behavior that keeps the child's bottom padding equal to TotalScrollRange +
    /// Top of the AppBarLayout it depends on.
    /// </summary>
    public class FixScrollingFooterBehavior : AppBarLayout.ScrollingViewBehavior
    {
        private AppBarLayout appBarLayout;

        public FixScrollingFooterBehavior()
        {
        }

        /// <summary>
        /// CoordinatorLayout uses this constructor when the behavior is named in a layout XML
        /// attribute.
        /// </summary>
        public FixScrollingFooterBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnDependentViewChanged(AndroidX.CoordinatorLayout.Widget.CoordinatorLayout parent, Java.Lang.Object child, View dependency)
        {
            // The first dependency is cached and cast to AppBarLayout. Later calls reuse that
            // cached bar even if a different dependency triggers them.
            if (appBarLayout == null)
            {
                appBarLayout = (AppBarLayout)dependency;
            }

            View view = (View)child;
            bool handled = base.OnDependentViewChanged(parent, child, dependency);
            // Example: with a scroll range of 200 px and the bar scrolled up by 50 (Top -50), the
            // padding is 150; fully expanded (Top 0), it is 200.
            int bottomPadding = calculateBottomPadding(appBarLayout);
            bool paddingChanged = (bottomPadding != view.PaddingBottom);
            // Padding is reset and a layout requested only when the value differs, so an unchanged
            // offset causes no relayout.
            if ((paddingChanged == true))
            {
                view.SetPadding(view.PaddingLeft, view.PaddingTop, view.PaddingRight, bottomPadding);
                view.RequestLayout();
            }
            // Returning true tells CoordinatorLayout the child changed, either through the base
            // offset or the new padding.
            return (paddingChanged || handled);
        }
        private int calculateBottomPadding(AppBarLayout dependency)
        {
            return dependency.TotalScrollRange + dependency.Top;
        }
    }
}
