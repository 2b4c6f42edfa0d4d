/*
 * Drives the main package list screen: it builds the list view over the process-wide
 * App.deliverCollection, routes launch requests (package id, widget id, shortcut, tablet hand-off)
 * to the add, detail or settings screens, and keeps cloud sync running through timers. Static App
 * members hold the shared state: deliverCollection, syncState, isSyncing, periodicTimer and the
 * selected deliver. mainActivity must be set, by the constructor or OnAttach, before OnCreateView
 * loads data, sets up the RecyclerView and calls InitPeriodic. InitDoSync reconciles local and
 * remote sync state across OneDrive and GDrive, then imports Amazon and eBay orders, starts
 * backups and refreshes packages. Collection and tracker events redraw the list through
 * UpdateList.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.Work;
using Classes;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Tabs;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;

namespace Packages_Tracker
{
    /// <summary>
    /// Receives swipe callbacks from MainListRecyclerTouchHelper through the
    /// RecyclerItemTouchHelperListener interface; SetupRecyclerView registers this instance as the
    /// listener, and the two-argument OnSwiped acts on the chosen option.
    /// </summary>
    public class MainActivityFragment : AndroidX.Fragment.App.Fragment, MainListRecyclerTouchHelper.RecyclerItemTouchHelperListener
    {
        private AndroidX.RecyclerView.Widget.RecyclerView mRecyclerView;
        /// <summary>
        /// Adapter behind mRecyclerView. It may be taken over from App.mainListRecyclerAdapter in
        /// OnCreateView or replaced through SetStateData, and SetupRecyclerView builds a new one
        /// only when it is still null. UpdateList pushes fresh snapshots into it, so it must exist
        /// before a redraw runs.
        /// </summary>
        public MainListRecyclerAdapter mAdapter;
        /// <summary>
        /// Recreated on every SetupRecyclerView call; OnCreateView scrolls it to the top, which
        /// only works after SetupRecyclerView has run.
        /// </summary>
        public AndroidX.RecyclerView.Widget.LinearLayoutManager mMainListLinearLayoutManager;
        public LinearLayout mBtnFilter;
        /// <summary>
        /// Placeholder shown while the package collection is empty; SetImgNoPackagesVisibility
        /// toggles it and returns early while this field is still null.
        /// </summary>
        public LinearLayout mImgNoPackages;
        private FloatingActionButton mAddFab;
        public AndroidX.AppCompat.View.ActionMode mActionMode;
        private AdView mAdView;

        /// <summary>
        /// Host activity used for dialogs, intents, UI-thread dispatch and the toolbar status
        /// icons; set by the one-argument constructor or, failing that, by OnAttach.
        /// </summary>
        MainActivity mainActivity;
        /// <summary>
        /// Set only by the parameterless constructor. When the framework re-creates the fragment
        /// through that constructor, OnCreateView returns null, so such an instance shows no view
        /// and none of the setup in OnCreateView runs.
        /// </summary>
        private bool defaultConstructor;

        /// <summary>
        /// Pull-to-refresh container; ShowAdView reads its layout parameters, so it has to be
        /// looked up before ShowAdView is called.
        /// </summary>
        public SwipeRefreshLayout mSwipe;

        /// <summary>
        /// True while a run started by the 30-second periodic timer is in progress. InitDoSync
        /// passes it to startSync and uses it to skip order imports, the backup check and the
        /// start-up refresh; it is cleared at the end of InitDoSync's main try block.
        /// </summary>
        bool timerSync = false;

        public MainActivityFragment()
        {
            defaultConstructor = true;
        }

        /// <summary>
        /// Keeps the activity reference directly, so OnCreateView can use it without depending on
        /// OnAttach.
        /// </summary>
        public MainActivityFragment(MainActivity activity)
        {
            this.mainActivity = activity;
        }

        /// <summary>
        /// Runs before OnCreateView. The exact-type comparison adopts the host only when it is a
        /// MainActivity itself, not a subclass, and an activity already given to the constructor is
        /// never replaced.
        /// </summary>
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            if (mainActivity == null && Activity.GetType() == typeof(MainActivity))
            {
                mainActivity = (MainActivity)Activity;
            }
        }

        /// <summary>
        /// Builds the screen in a fixed order: views are looked up first because ShowAdView and
        /// SetupRecyclerView use them; the shared collection is created and loaded before the
        /// adapter copies it; the sync timers start next; and only then are pending launch requests
        /// turned into activities, since they look packages up in the loaded collection.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Returning null leaves every view field of this instance null, so methods that touch
            // mRecyclerView, mSwipe, mAdView or mAddFab must not be called on it.
            if (defaultConstructor)
                return null;

            Android.Views.View view = inflater.Inflate(Resource.Layout.MainActivityFragment, container, false);
            mImgNoPackages = view.FindViewById<LinearLayout>(Resource.Id.layout_was_found);
            mAdView = view.FindViewById<AdView>(Resource.Id.fragment_mainActivity_adview);

            mRecyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.main_list_recyclerView);
            mSwipe = view.FindViewById<SwipeRefreshLayout>(Resource.Id.main_list_swipe);
            // Spinner colours come from the current theme's accent and background attributes,
            // resolved to colour resources by ThemeHandler.
            mSwipe.SetColorSchemeResources(ThemeHandler.GetAttribColorResource(Context, Resource.Attribute.colorAccent));
            mSwipe.SetProgressBackgroundColorSchemeResource(ThemeHandler.GetAttribColorResource(Context, Resource.Attribute.colorBackground));
            // Pull-to-refresh keeps the spinner on while every package is updated and hides it
            // once UpdateAll completes; the handler is an async lambda, so the gesture callback
            // returns at the first await.
            mSwipe.Refresh += async (o, e) =>
            {
                mSwipe.Refreshing = true;
                await App.deliverCollection.UpdateAll();
                mSwipe.Refreshing = false;
                return;
            };

            // ShowAdView needs mSwipe and mRecyclerView, which are both looked up above, and it
            // runs before any package data is loaded.
            ShowAdView();

            // The collection lives in App and outlives this fragment. The added and removed
            // handlers are attached only at the moment it is created here, so a fragment that
            // finds an existing collection does not subscribe again.
            if (App.deliverCollection == null)
            {
                App.deliverCollection = new FilteredClaseDeliverCollection();
                App.deliverCollection.AddedItem += AppDeliverCollectionAddedItem_Event;
                App.deliverCollection.RemovedItem += AppDeliverCollectionRemovedItem_Event;
            }

            // Reads stored packages only when the collection is still empty, so rebuilding the
            // screen keeps the items already in memory.
            LoadData();

            // An adapter parked in App.mainListRecyclerAdapter is reused and the slot is emptied,
            // so it is handed over at most once; SetupRecyclerView then keeps it instead of
            // building a new one.
            if (App.mainListRecyclerAdapter != null)
            {
                mAdapter = App.mainListRecyclerAdapter;
                App.mainListRecyclerAdapter = null;
            }
            SetupRecyclerView();

            mBtnFilter = view.FindViewById<LinearLayout>(Resource.Id.main_list_filter);
            // Opens the filter dialog on the activity's fragment manager; the dialog receives the
            // activity, not this fragment.
            mBtnFilter.Click += (o, e) => new DialogListFilters(mainActivity).Show(mainActivity.SupportFragmentManager, "list_filters");

            mAddFab = view.FindViewById<FloatingActionButton>(Resource.Id.main_list_fab_add);
            // The add button starts AddPackageActivity with MainActivity.REQUEST_ADD, the same
            // request code the add shortcut uses below.
            mAddFab.Click += (o, e) =>
            {
                var addPackageIntent = new Intent(mainActivity, typeof(AddPackageActivity));
                StartActivityForResult(addPackageIntent, MainActivity.REQUEST_ADD);
                return;
            };
            // MainListScrollListener is given the add button to work with while the list scrolls.
            mRecyclerView.AddOnScrollListener(new MainListScrollListener(mAddFab));

            // FocusedByDefault exists from API level 26, hence the check for versions above 25.
            if ((int)Android.OS.Build.VERSION.SdkInt > 25)
                mRecyclerView.FocusedByDefault = true;

            // Starts the one-shot and 30-second sync timers; both post their work to the UI thread
            // through mainActivity.
            InitPeriodic();

            // A package id carried in by the launch wins over a widget id; on either path the
            // package is looked up in the just-loaded collection, stored in App.deliver with
            // filterCourier set to -1, and the detail screen is started with REQUEST_DETAIL.
            if (!string.IsNullOrEmpty(App.idIntent))
            {
                Intent detailPackageIntent = new Intent(mainActivity, typeof(PackageDetailActivity));
                App.deliver = App.deliverCollection.GetItem(App.idIntent);
                App.deliver.filterCourier = -1;
                StartActivityForResult(detailPackageIntent, MainActivity.REQUEST_DETAIL);
            }
            else
            {
                if (!string.IsNullOrEmpty(App.widgetIDIntent))
                {
                    Intent detailPackageIntent = new Intent(mainActivity, typeof(PackageDetailActivity));
                    App.deliver = App.deliverCollection.GetItem(App.widgetIDIntent);
                    App.deliver.filterCourier = -1;
                    StartActivityForResult(detailPackageIntent, MainActivity.REQUEST_DETAIL);
                }
            }

            // Shortcut handling is independent of the id checks above, so one launch can start
            // both a detail screen and a shortcut screen. "open_app" only shows the list,
            // "add_new" starts AddPackageActivity, and "store" opens SettingsActivity with the
            // Setting extra set to Store and request code 1.
            if (!string.IsNullOrEmpty(App.shortcutIntent))
            {
                if (App.shortcutIntent == "open_app")
                {
                }
                else if (App.shortcutIntent == "add_new")
                {
                    var addPackageIntent = new Intent(mainActivity, typeof(AddPackageActivity));
                    StartActivityForResult(addPackageIntent, MainActivity.REQUEST_ADD);
                }
                else if (App.shortcutIntent == "store")
                {
                    Intent storeActivity = new Intent(mainActivity, typeof(SettingsActivity));
                    storeActivity.PutExtra("Setting", "Store");
                    StartActivityForResult(storeActivity, 1);
                }
                else
                {
                    // Any other shortcut value is the id of the package whose detail is opened.
                    Intent detailPackageIntent = new Intent(mainActivity, typeof(PackageDetailActivity));
                    App.deliver = App.deliverCollection.GetItem(App.shortcutIntent);
                    App.deliver.filterCourier = -1;
                    StartActivityForResult(detailPackageIntent, MainActivity.REQUEST_DETAIL);
                }
            }
            else if (App.deliver != null)
            {
                // Reached only when no shortcut value is set and App.deliver holds a package,
                // which the id or widget branch above may have just set. With App.fromTablet set,
                // the flag is cleared and the detail activity opens; otherwise, on a tablet,
                // MainActivity shows the package in its own pane.
                if (App.fromTablet)
                {
                    Intent detailPackageIntent = new Intent(mainActivity, typeof(PackageDetailActivity));
                    App.deliver.filterCourier = -1;
                    App.fromTablet = false;
                    StartActivityForResult(detailPackageIntent, MainActivity.REQUEST_DETAIL);
                }
                else if (App.IsTablet(Context, null))
                {
                    mainActivity.OpenPackageTabletMode();
                }
            }

            // Starts the list at its first row, with no offset, every time the view is built.
            mMainListLinearLayoutManager.ScrollToPositionWithOffset(0, 0);

            // On API 28 and lower the clipboard is checked here; newer versions check it from
            // OnViewCreated after a one-second delay.
            if ((int)Android.OS.Build.VERSION.SdkInt <= 28)
            {
                GetClipboardText();
            }

            return view;
        }



        /// <summary>
        /// Each tracker reported by AddedItem gets a PropertyChanged subscription, including
        /// trackers added with isInit set. The list is redrawn only for additions where isInit is
        /// false and only once an adapter exists.
        /// </summary>
        void AppDeliverCollectionAddedItem_Event(object sender, PackageAddedEventArgs e)
        {
            InitPropertyChanged(e.deliver);

            if (mAdapter != null && !e.isInit)
            {
                UpdateList();
            }
        }

        /// <summary>
        /// Mirrors the added-item handler so a removed tracker no longer triggers redraws;
        /// RemovePropertyChanged ignores a null tracker.
        /// </summary>
        void AppDeliverCollectionRemovedItem_Event(object sender, PackageRemovedEventArgs e)
        {
            RemovePropertyChanged(e.deliver);
        }

        /// <summary>
        /// On API 29 and above the clipboard check runs one second after the view exists. The
        /// method is async void, so OnViewCreated returns to the framework before the delay ends.
        /// </summary>
        public override async void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if ((int)Android.OS.Build.VERSION.SdkInt > 28)
            {
                await Task.Delay(1000);
                GetClipboardText();
            }
        }



        /// <summary>
        /// ToggleSoftInput flips the keyboard state, so calling this while the keyboard is already
        /// up hides it instead.
        /// </summary>
        private void ShowKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)((Context)mainActivity).GetSystemService(Context.InputMethodService);
            inputMethodManager.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Uses the same toggle with the ImplicitOnly hide flag, which hides a keyboard that was
        /// shown implicitly.
        /// </summary>
        private void CloseKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)((Context)mainActivity).GetSystemService(Context.InputMethodService);
            inputMethodManager.ToggleSoftInput(0, HideSoftInputFlags.ImplicitOnly);  //Hide keyboard
        }

        /// <summary>
        /// Runs automatic backups for every SyncProvider value whose AutomaticBackup setting is on,
        /// one provider after another. A provider is backed up when LastBackup returns "-" or when
        /// the stored time is at least three days old. When SyncDevices is false for that provider,
        /// LoginAsync runs first. The backup icon is shown around each DoBackup call, and the new
        /// time is stored only when DoBackup reports success.
        /// </summary>
        private async void InitDoBackup()
        {
            // App.errorResult starts from a fixed code; an exception appends a header and the
            // exception text to it and also ends the loop for any providers not yet processed.
            App.errorResult = "MPIDB00";

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    foreach (SyncProvider provider in Enum.GetValues(typeof(SyncProvider)))
                    {
                        if (ClaseBackupSync.AutomaticBackup(provider))
                        {
                            if (ClaseBackupSync.LastBackup(provider) != "-")
                            {
                                // The stored value is written below with the "G" pattern of the
                                // current culture and read back here with Convert.ToDateTime under
                                // the current culture, so both steps must see the same culture for
                                // the age check to parse.
                                DateTime lastBackup = Convert.ToDateTime(ClaseBackupSync.LastBackup(provider));
                                // TotalDays counts fractional days: 71 hours elapsed is about 2.96
                                // days and skips the provider, while 72 hours is exactly 3.0 and
                                // triggers the backup.
                                if ((DateTime.Now - lastBackup).TotalDays >= 3)
                                {
                                    if (!ClaseBackupSync.SyncDevices(provider))
                                    {
                                        await ClaseBackupSync.LoginAsync(provider);
                                    }
                                    mainActivity.LayoutIconBackupVisibility(ViewStates.Visible);
                                    if (await ClaseBackupSync.DoBackup(provider))
                                    {
                                        ClaseBackupSync.SetLastBackup(provider, DateTime.Now.ToString("G"));
                                    }
                                    mainActivity.LayoutIconBackupVisibility(ViewStates.Gone);
                                }
                            }
                            else
                            {
                                if (!ClaseBackupSync.SyncDevices(provider))
                                {
                                    await ClaseBackupSync.LoginAsync(provider);
                                }
                                mainActivity.LayoutIconBackupVisibility(ViewStates.Visible);
                                if (await ClaseBackupSync.DoBackup(provider))
                                {
                                    ClaseBackupSync.SetLastBackup(provider, DateTime.Now.ToString("G"));
                                }
                                mainActivity.LayoutIconBackupVisibility(ViewStates.Gone);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.errorResult = App.errorResult + "**********MainPage.InitDoBackup***********" + Environment.NewLine + ex.ToString();
                }
            }
        }

        /// <summary>
        /// Sets up two timers. The first fires once about 100 ms after creation and runs a full
        /// InitDoSync on the UI thread; the Stop in its handler keeps the repeating
        /// System.Timers.Timer from firing again. The second, stored in App.periodicTimer, fires
        /// every 30 seconds for as long as it lives.
        /// </summary>
        private void InitPeriodic()
        {
            TimeSpan.FromMilliseconds(100);

            System.Timers.Timer periodicOneTimer = new System.Timers.Timer();

            periodicOneTimer.Interval = 100;

            periodicOneTimer.Enabled = true;

            periodicOneTimer.Start();

            // Elapsed is raised on a thread-pool thread, so the sync is posted to the UI thread;
            // Stop runs right after posting, without waiting for the sync to finish.
            periodicOneTimer.Elapsed += (sender, e) =>
            {
                mainActivity.RunOnUiThread(async () =>
                {
                    await InitDoSync();
                });
                periodicOneTimer.Stop();
            };

            // Each tick does work only after a sync state exists and only when
            // App.WaitForSync(true) returns true; timerSync then marks the run so InitDoSync skips
            // imports, backup and start-up refresh, and fromPeriodic true skips the early
            // startSync. App.syncSemaphore.Release is called after every tick that reached
            // WaitForSync.
            App.periodicTimer = new System.Timers.Timer();

            App.periodicTimer.Start();

            App.periodicTimer.Interval = 30000;

            App.periodicTimer.Enabled = true;

            App.periodicTimer.Elapsed += (sender, e) =>
            {
                mainActivity.RunOnUiThread(async () =>
                {
                    if (App.syncState != null)
                    {
                        if (await App.WaitForSync(true))
                        {
                            timerSync = true;
                            await InitDoSync(true);
                        }
                        App.syncSemaphore.Release();
                    }
                });
            };
        }

        /// <summary>
        /// Reconciles this device with the sync files kept on OneDrive and GDrive, then runs
        /// start-up side tasks. Offline it only restores or creates the local sync state. With
        /// device sync and login settings present it compares the newest server file with local
        /// state: it uploads when the server file carries this device's id and local is newer,
        /// merges package lists when another id wrote it, or pulls everything when no local state
        /// exists. A failure while downloading or parsing the sync files, or while uploading, logs,
        /// clears App.isSyncing and returns early.
        /// </summary>
        private async Task InitDoSync(bool fromPeriodic = false)
        {
            App.errorResult = "MPIDS00";

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Sync settings are checked twice: once here to create a fresh ClaseSync, and
                    // again together with IsLoginSettings to decide whether any server access
                    // happens. When the second check fails, the fresh state is only stopped in the
                    // branch further down.
                    if (ClaseBackupSync.SyncDevices())
                    {
                        // A fresh state is created before anything is read; the IO.LoadDataSync
                        // call below replaces it when login settings exist. The third constructor
                        // argument is false here and true on the path for a device with no stored
                        // state.
                        App.syncState = new ClaseSync(App.GetId(), App.GetVersionNumber(mainActivity), false);
                        InitSyncProperty();
                        // A user-started run marks syncing right away; a periodic run leaves that
                        // to the login branch below.
                        if (!fromPeriodic)
                        {
                            App.isSyncing = true;
                            App.syncState.startSync(timerSync);
                        }
                        if (ClaseBackupSync.SyncDevices() && ClaseBackupSync.IsLoginSettings())
                        {
                            App.isSyncing = true;
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"App.isSyncing (455): {App.isSyncing}", true, true);
                            try
                            {
                                App.syncState.startSync(timerSync);
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync01: {App.syncState}", true, true);
                                // Each provider with login settings is logged in on a thread-pool
                                // thread, OneDrive first and then GDrive, and both are awaited
                                // before any file is read.
                                if (ClaseBackupSync.IsLoginSettings(SyncProvider.OneDrive))
                                {
                                    await Task.Run(async () => await ClaseBackupSync.LoginAsync(SyncProvider.OneDrive));
                                }
                                if (ClaseBackupSync.IsLoginSettings(SyncProvider.GDrive))
                                {
                                    await Task.Run(async () => await ClaseBackupSync.LoginAsync(SyncProvider.GDrive));
                                }

                                // The stored sync state replaces the fresh one; a null result
                                // selects the path for a device with no stored state further down.
                                App.syncState = IO.LoadDataSync();
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync01 - Load {App.syncState}", true, true);
                            }
                            catch (Exception ex)
                            {
                                // A failure in login or loading is only logged; execution goes on
                                // with whatever App.syncState holds at that point.
                                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync01) - {ex}", true, true);
                            }

                            if (App.syncState != null)
                            {
                                App.syncState.startSync(false);
                                string syncOneDrive = string.Empty;
                                string syncGDrive = string.Empty;
                                try
                                {
                                    // Both providers are read on thread-pool threads; a null or
                                    // empty string means that provider returned no sync file. A
                                    // failure reading either one ends the run without touching
                                    // local packages.
                                    syncOneDrive = await Task.Run(async () => await ClaseBackupSync.DownloadFile(SyncProvider.OneDrive, "sync", "sync"));
                                    syncGDrive = await Task.Run(async () => await ClaseBackupSync.DownloadFile(SyncProvider.GDrive, "sync", "sync"));
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync02 (OneDrive): " + (string.IsNullOrEmpty(syncOneDrive) ? "null" : syncOneDrive), true, true);
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync02 (GDrive): " + (string.IsNullOrEmpty(syncGDrive) ? "null" : syncGDrive), true, true);
                                }
                                catch (Exception ex)
                                {
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"(Error Sync02) - {ex}", true, true);
                                    App.isSyncing = false;
                                    return;
                                }
                                // At least one provider returned a sync file. App.syncState.ID is
                                // set to the value App.GetId returns, so the id comparison below
                                // tells whether the chosen server file carries this device's id.
                                if (!string.IsNullOrEmpty(syncOneDrive) || !string.IsNullOrEmpty(syncGDrive))
                                {
                                    App.syncState.ID = App.GetId();
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03: {App.syncState}", true, true);

                                    ClaseSync serverSync = null;
                                    ClaseSync serverSync2 = null;
                                    try
                                    {
                                        // Each file is turned into a ClaseSync separately; a
                                        // result that is not a ClaseSync becomes null through the
                                        // as cast, and only the other one is used.
                                        serverSync = IO.LoadFromData(syncOneDrive, typeof(ClaseSync)) as ClaseSync;
                                        if (serverSync != null)
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03 - Server OneDrive: {serverSync}", true, true);
                                        else
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03 - Server OneDrive NULL", true, true);

                                        serverSync2 = IO.LoadFromData(syncGDrive, typeof(ClaseSync)) as ClaseSync;
                                        if (serverSync2 != null)
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03 - Server GDrive: {serverSync2}", true, true);
                                        else
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03 - Server GDrive NULL", true, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync03) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (538): {App.isSyncing}", true, true);
                                        return;
                                    }

                                    ClaseSync syncServer = null;
                                    SyncProvider syncProvider;

                                    // Picks the server state to trust: the only non-null one, or
                                    // else the one with the later Fecha, with equal Fecha values
                                    // choosing OneDrive. For example, OneDrive at 10:00 and GDrive
                                    // at 10:05 selects GDrive, and syncProvider then decides where
                                    // delivers.ptfx is downloaded from.
                                    if (serverSync == null)
                                    {
                                        syncServer = serverSync2;
                                        syncProvider = SyncProvider.GDrive;
                                    }
                                    else if (serverSync2 == null)
                                    {
                                        syncServer = serverSync;
                                        syncProvider = SyncProvider.OneDrive;
                                    }
                                    else
                                    {
                                        if (serverSync.Fecha >= serverSync2.Fecha)
                                        {
                                            syncServer = serverSync;
                                            syncProvider = SyncProvider.OneDrive;
                                        }
                                        else
                                        {
                                            syncServer = serverSync2;
                                            syncProvider = SyncProvider.GDrive;
                                        }
                                    }

                                    // Same id: the local state is stamped, passed through InitSync
                                    // and uploaded only when its Fecha is later than the server's
                                    // and ClaseBackupSync.IsError is false; an equal or older
                                    // local Fecha uploads nothing.
                                    if (App.syncState.ID == syncServer.ID)
                                    {
                                        if (App.syncState.Fecha > syncServer.Fecha)
                                        {
                                            if (!ClaseBackupSync.IsError())
                                            {
                                                try
                                                {
                                                    // Stamping Fecha with the current time makes this
                                                    // upload the latest state on both providers for the
                                                    // next Fecha comparison.
                                                    App.syncState.Fecha = DateTime.Now;
                                                    App.syncState.FromBTUpdate = false;
                                                    App.syncState.InitSync();
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync04 (ID): " + App.syncState.ID, true, true);
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync04 (Date): " + App.syncState.Fecha.ToString("g"), true, true);
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync04 (Elem): {App.syncState.Elements.Count}", true, true);
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync04 (Inst): " + App.syncState.InstructionsPrint(), true, true);
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync04.1) - {ex}", true, true);
                                                    App.isSyncing = false;
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (692): {App.isSyncing}", true, true);
                                                    return;
                                                }
                                                try
                                                {
                                                    // The state goes to both providers, then its
                                                    // instructions are cleared and it is passed to
                                                    // IO.SaveData, and last the "sync" file is uploaded
                                                    // to both; any failing step logs, clears
                                                    // App.isSyncing and ends the run, leaving the later
                                                    // steps undone.
                                                    await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.OneDrive, App.syncState));
                                                    await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.GDrive, App.syncState));
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync04.1.2) - {ex}", true, true);
                                                    App.isSyncing = false;
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (705): {App.isSyncing}", true, true);
                                                    return;
                                                }
                                                try
                                                {
                                                    App.syncState.Instructions.Clear();
                                                    IO.SaveData(App.syncState);
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync04.1.2) - {ex}", true, true);
                                                    App.isSyncing = false;
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (862): {App.isSyncing}", true, true);
                                                    return;
                                                }
                                                try
                                                {
                                                    await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.OneDrive, "sync", "sync"));
                                                    await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.GDrive, "sync", "sync"));
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync21) - {ex}", true, true);
                                                    App.isSyncing = false;
                                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (874): {App.isSyncing}", true, true);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Different id: package lists are merged on a thread-pool
                                        // thread. delivers.ptfx comes from the provider chosen
                                        // above, the deleted ids of both states are combined
                                        // without duplicates and written back with
                                        // UpdateDeletedElements, and SyncCompareElements builds
                                        // the merged list. For example, local deleted {a, b} and
                                        // server deleted {b, c} give {a, b, c}.
                                        var mergedDelivers = await Task.Run(async () =>
                                        {
                                            var serverData = await ClaseBackupSync.DownloadFile(syncProvider, "delivers.ptfx", "sync");
                                            var serverDelivers = IO.LoadFromData(serverData, typeof(List<ClaseDeliverTracker>), ClaseTrackersList.GetKnownTypes()) as List<ClaseDeliverTracker>;
                                            //Compare elements
                                            var localElements = IO.LoadDataDelivers();
                                            List<string> deletedElements = new List<string>();
                                            // The ?? fallbacks let a state with no deleted list
                                            // contribute nothing instead of failing.
                                            deletedElements.AddRange(App.syncState.DeletedElements ?? new List<string>());
                                            deletedElements.AddRange(syncServer.DeletedElements ?? new List<string>());
                                            deletedElements = deletedElements.Distinct().ToList();
                                            App.syncState.UpdateDeletedElements(deletedElements);

                                            return SyncCompareElements(App.syncState, syncServer, localElements, serverDelivers, deletedElements);
                                        });

                                        // The merged list goes through LoadData, which updates
                                        // every row in ClaseDB and re-initialises the shared
                                        // collection with no forced save and no upload; the
                                        // collection's own SaveData is then awaited.
                                        LoadData(mergedDelivers, false, false);
                                        await App.deliverCollection.SaveData();
                                    }
                                }
                                else
                                {
                                    // No provider holds a sync file yet. Unless IsError is true,
                                    // the local state takes this device's id, the current time and
                                    // an empty instruction list, goes through InitSync and is
                                    // passed to IO.SaveData; the two uploads below run even when
                                    // IsError is true.
                                    try
                                    {
                                        if (!ClaseBackupSync.IsError())
                                        {
                                            App.syncState.ID = App.GetId();
                                            App.syncState.Fecha = DateTime.Now;
                                            App.syncState.FromBTUpdate = false;
                                            App.syncState.Instructions = new List<ClaseSyncInstructions>();
                                            App.syncState.InitSync();
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync09: {App.syncState}", true, true);
                                            IO.SaveData(App.syncState);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync09) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (684): {App.isSyncing}", true, true);
                                        return;
                                    }
                                    try
                                    {
                                        await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.OneDrive, App.syncState));
                                        await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.GDrive, App.syncState));
                                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync09 Upload", true, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync10) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (698): {App.isSyncing}", true, true);
                                        return;
                                    }
                                    try
                                    {
                                        await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.OneDrive, "sync", "sync"));
                                        await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.GDrive, "sync", "sync"));
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"(Error Sync11) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"App.isSyncing (709): {App.isSyncing}", true, true);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // No stored sync state: both providers are read first, and a
                                // failure reading either ends the run.
                                string osyncOneDrive = string.Empty;
                                string osyncGDrive = string.Empty;
                                try
                                {
                                    osyncOneDrive = await Task.Run(async () => await ClaseBackupSync.DownloadFile(SyncProvider.OneDrive, "sync", "sync"));
                                    osyncGDrive = await Task.Run(async () => await ClaseBackupSync.DownloadFile(SyncProvider.GDrive, "sync", "sync"));
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync11 (OneDrive): " + (string.IsNullOrEmpty(osyncOneDrive) ? "null" : osyncOneDrive), true, true);
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, "Sync11 (GDrive): " + (string.IsNullOrEmpty(osyncGDrive) ? "null" : osyncGDrive), true, true);
                                }
                                catch (Exception ex)
                                {
                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync11) - {ex}", true, true);
                                    App.isSyncing = false;
                                    return;
                                }
                                try
                                {
                                    // A new state is built with true as its third argument and
                                    // started before it is filled from the server or initialised.
                                    App.syncState = new ClaseSync(App.GetId(), App.GetVersionNumber(mainActivity), true);
                                    App.syncState.startSync(false);
                                    InitSyncProperty();
                                    App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync12: {App.syncState}", true, true);
                                }
                                catch (Exception ex)
                                {
                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync12) - {ex}", true, true);
                                    App.isSyncing = false;
                                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (752): {App.isSyncing}", true, true);
                                    return;
                                }

                                SyncProvider syncProvider;
                                // A server file exists: the newest one is chosen as above, copied
                                // into the local state with GetFromSync, DownloadAllSync fetches
                                // from that provider, and LoadData(true) reloads packages even
                                // when the collection already holds items.
                                if (!string.IsNullOrEmpty(osyncOneDrive) || !string.IsNullOrEmpty(osyncGDrive))
                                {
                                    App.syncState.ID = App.GetId();

                                    ClaseSync serverSync = null;
                                    ClaseSync serverSync2 = null;
                                    try
                                    {
                                        serverSync = IO.LoadFromData(osyncOneDrive, typeof(ClaseSync)) as ClaseSync;
                                        if (serverSync != null)
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync13 - Server OneDrive: {serverSync}", true, true);
                                        else
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync03 - Server OneDrive NULL", true, true);

                                        serverSync2 = IO.LoadFromData(osyncGDrive, typeof(ClaseSync)) as ClaseSync;
                                        if (serverSync2 != null)
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync13 - Server GDrive: {serverSync2}", true, true);
                                        else
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync13 - Server GDrive NULL", true, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync13) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (898): {App.isSyncing}", true, true);
                                        return;
                                    }

                                    ClaseSync syncServer = null;
                                    if (serverSync == null)
                                    {
                                        syncServer = serverSync2;
                                        syncProvider = SyncProvider.GDrive;
                                    }
                                    else if (serverSync2 == null)
                                    {
                                        syncServer = serverSync;
                                        syncProvider = SyncProvider.OneDrive;
                                    }
                                    else
                                    {
                                        if (serverSync.Fecha >= serverSync2.Fecha)
                                        {
                                            syncServer = serverSync;
                                            syncProvider = SyncProvider.OneDrive;
                                        }
                                        else
                                        {
                                            syncServer = serverSync2;
                                            syncProvider = SyncProvider.GDrive;
                                        }
                                    }

                                    try
                                    {
                                        App.syncState.GetFromSync(syncServer);
                                        App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync13: {App.syncState}", true, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync13) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (772): {App.isSyncing}", true, true);
                                        return;
                                    }

                                    try
                                    {
                                        await Task.Run(async () => await ClaseBackupSync.DownloadAllSync(syncProvider));
                                    }
                                    catch (Exception ex)
                                    {
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync14) - {ex}", true, true);
                                        App.isSyncing = false;
                                        App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (784): {App.isSyncing}", true, true);
                                        return;
                                    }

                                    LoadData(true);
                                }
                                else
                                {
                                    // Neither provider has a file: unless IsError is true, the new
                                    // state is stamped and initialised, uploaded to both
                                    // providers, cleared of instructions, saved, and the "sync"
                                    // file is uploaded, each step ending the run on failure.
                                    if (!ClaseBackupSync.IsError())
                                    {
                                        try
                                        {
                                            App.syncState.Fecha = DateTime.Now;
                                            App.syncState.FromBTUpdate = false;
                                            App.syncState.InitSync();
                                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync18: {App.syncState}", true, true);
                                        }
                                        catch (Exception ex)
                                        {
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync18) - {ex}", true, true);
                                            App.isSyncing = false;
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (837): {App.isSyncing}", true, true);
                                            return;
                                        }
                                        try
                                        {
                                            await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.OneDrive, App.syncState));
                                            await Task.Run(async () => await ClaseBackupSync.UploadSync(SyncProvider.GDrive, App.syncState));
                                        }
                                        catch (Exception ex)
                                        {
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync19) - {ex}", true, true);
                                            App.isSyncing = false;
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (849): {App.isSyncing}", true, true);
                                            return;
                                        }
                                        try
                                        {
                                            App.syncState.Instructions.Clear();
                                            IO.SaveData(App.syncState);
                                        }
                                        catch (Exception ex)
                                        {
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync20) - {ex}", true, true);
                                            App.isSyncing = false;
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (862): {App.isSyncing}", true, true);
                                            return;
                                        }
                                        try
                                        {
                                            await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.OneDrive, "sync", "sync"));
                                            await Task.Run(async () => await ClaseBackupSync.UploadFile(SyncProvider.GDrive, "sync", "sync"));
                                        }
                                        catch (Exception ex)
                                        {
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync21) - {ex}", true, true);
                                            App.isSyncing = false;
                                            App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (874): {App.isSyncing}", true, true);
                                            return;
                                        }
                                    }
                                }
                            }

                            // Shared end of the login path: the state is stopped, FromBTUpdate is
                            // cleared and the state is passed to IO.SaveData, so the next run
                            // starts from it.
                            InitSyncProperty();
                            try
                            {
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync23: {App.syncState}", true, true);
                                App.syncState.stopSync();
                                App.syncState.FromBTUpdate = false;
                                IO.SaveData(App.syncState);
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync23: {App.syncState}", true, true);
                            }
                            catch (Exception ex)
                            {
                                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"(Error Sync23) - {ex}", true, true);
                                App.isSyncing = false;
                                App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (924): {App.isSyncing}", true, true);
                                return;
                            }
                        }
                        else
                        {
                            // Device sync is on but login settings are missing: the state is only
                            // created or stopped, with no server access.
                            if (App.syncState == null)
                            {
                                App.syncState = new ClaseSync(App.GetId(), App.GetVersionNumber(mainActivity), false);
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync24: {App.syncState}", true, true);
                                InitSyncProperty();
                            }
                            else
                            {
                                InitSyncProperty();
                                App.syncState.FromBTUpdate = false;
                                App.syncState.stopSync();
                                App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync25: {App.syncState}", true, true);
                            }
                        }
                    }
                    else
                    {
                        // Device sync is off: a state is created when none exists, otherwise the
                        // current one is stopped, with no server access.
                        if (App.syncState == null)
                        {
                            App.syncState = new ClaseSync(App.GetId(), App.GetVersionNumber(mainActivity), false);
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync24: {App.syncState}", true, true);
                            InitSyncProperty();
                        }
                        else
                        {
                            InitSyncProperty();
                            App.syncState.FromBTUpdate = false;
                            App.syncState.stopSync();
                            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"Sync25: {App.syncState}", true, true);
                        }
                    }

                    // Order imports and the backup check run only when timerSync is false.
                    if (!timerSync)
                    {
                        if (App.settings.serviceLogin)
                        {
                            // Every stored service is visited; only Amazon and eBay entries are
                            // acted on.
                            List<DeliversServicesDB> services = ClaseDB.GetAllServices();

                            foreach (DeliversServicesDB service in services)
                            {
                                // An Amazon failure is not caught inside this branch; it reaches
                                // the outer catch, which clears App.isSyncing and skips the
                                // remaining services, the backup and the start-up refresh.
                                if (service.Service == ServicesLogin.Amazon)
                                {
                                    mainActivity.LayoutIconUpdateAmazonVisibility(ViewStates.Visible);

                                    // LastAccess is parsed with the invariant culture, which reads
                                    // the sortable "s" format this file writes, and only its date
                                    // part serves as the cut-off for new orders.
                                    DateTime lastConnect = DateTimeOffset.Parse(service.LastAccess, CultureInfo.InvariantCulture).DateTime;
                                    App.AddToLog(App.errorSB.Amazon, App.errorType.INFO, "MainActivityFragment.InitSync ---- GetOrders", true, true);
                                    // Orders are fetched off the UI thread with the "last30"
                                    // argument. An empty list with App.amazonOTPParameters set
                                    // shows DialogAmazonOTP with this fragment;
                                    // SendAmazonOTPRequest is the method that takes the entered
                                    // code.
                                    List<ClaseDeliverAmazonLogistics> listOrders = await Task.Run(async () => await ClaseAmazonLogin.GetOrders(service, "last30"));
                                    if (listOrders.Count > 0)
                                    {
                                        HandleAmazonPackages(listOrders, service, lastConnect);
                                    }
                                    else if (App.amazonOTPParameters != null)
                                    {
                                        AndroidX.Fragment.App.FragmentTransaction transaction = Activity.SupportFragmentManager.BeginTransaction();
                                        DialogAmazonOTP dialogOTP = new DialogAmazonOTP(this, service, App.amazonOTPParameters.dialogText);
                                        dialogOTP.Show(transaction, "dialog_amazon_otp");
                                    }

                                    mainActivity.LayoutIconUpdateAmazonVisibility(ViewStates.Gone);
                                }
                                else if (service.Service == ServicesLogin.eBay)
                                {
                                    try
                                    {
                                        mainActivity.LayoutIconUpdateEbayVisibility(ViewStates.Visible);

                                        DateTime lastConnect = DateTimeOffset.Parse(service.LastAccess, CultureInfo.InvariantCulture).DateTime;
                                        App.AddToLog(App.errorSB.eBay, App.errorType.INFO, "MainActivityFragment.InitSync ---- GetOrders", true, true);
                                        // When GetAccessToken returns "invalid_grant",
                                        // DialogServiceWeb asks for a new sign-in, and its code
                                        // enters through GetWebViewResults. Otherwise
                                        // HandleEbayRequest imports orders; it is async void and
                                        // not awaited, so the eBay icon is hidden before its
                                        // orders arrive.
                                        if (await ClaseEbayLogin.GetAccessToken(service) == "invalid_grant")
                                        {
                                            AndroidX.Fragment.App.FragmentManager fragmentManager = Activity.SupportFragmentManager;
                                            DialogServiceWeb dialogWeb = new DialogServiceWeb(this, ServicesLogin.eBay, ClaseEbayLogin.GetEbayCultureFromLocalCulture());
                                            dialogWeb.Show(fragmentManager, "service_web");
                                        }
                                        else
                                        {
                                            HandleEbayRequest(service, lastConnect);
                                        }

                                        mainActivity.LayoutIconUpdateEbayVisibility(ViewStates.Gone);
                                    }
                                    catch (Exception ex)
                                    {
                                        // eBay errors are logged with the service and the
                                        // exception and do not stop the loop or the rest of the
                                        // sync.
                                        App.AddToLog(App.errorSB.eBay, App.errorType.ERROR, $"MainActivityFragment.InitDoSync{Environment.NewLine}eBay DeliverService: {service}", true, true);
                                        App.AddToLog(App.errorSB.eBay, App.errorType.ERROR, $"MainActivityFragment.InitDoSync{Environment.NewLine}eBay DeliverService: {ex}", true, true);
                                    }
                                }
                            }
                        }

                        // InitDoBackup is async void, so backups continue in the background while
                        // this method goes on.
                        InitDoBackup();
                    }

                    // With start-up updates enabled, a run with timerSync false starts refreshing
                    // every package without awaiting it.
                    if (App.settings.startUpdateEnabled)
                    {
                        if (!timerSync)
                        {
                            if (App.deliverCollection != null)
                                App.deliverCollection.UpdateAllAsync();
                        }
                    }
                    // Cleared so the next run counts as user-started unless the timer sets it
                    // again.
                    timerSync = false;
                }
                catch (Exception ex)
                {
                    // An uncaught failure clears App.isSyncing and logs; unlike the early returns,
                    // it still falls through to the placeholder refresh below.
                    App.isSyncing = false;
                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (976): {App.isSyncing}", true, true);
                    App.AddToLog(App.errorSB.Sync, App.errorType.ERROR, $"App.isSyncing (976): {ex}", true, true);
                }
            }
            else
            {
                // Offline, only the stored state is used. When none is stored, a new one is
                // created, stamped with the current time, initialised and passed to IO.SaveData,
                // so later runs have a local state to compare.
                App.syncState = IO.LoadDataSync();
                if (App.syncState == null)
                {
                    App.syncState = new ClaseSync(App.GetId(), App.GetVersionNumber(mainActivity), false);
                    InitSyncProperty();
                    App.syncState.Fecha = DateTime.Now;
                    App.syncState.InitSync();
                    IO.SaveData(App.syncState);
                }
                else
                {
                    InitSyncProperty();
                    App.syncState.FromBTUpdate = false;
                    App.syncState.stopSync();
                }
            }
            // Passing true also redraws the list through UpdateList. Early returns skip this line,
            // but each of them clears App.isSyncing itself.
            SetImgNoPackagesVisibility(true);
            App.isSyncing = false;
            App.AddToLog(App.errorSB.Sync, App.errorType.INFO, $"App.isSyncing (Final 1003): {App.isSyncing}", true, true);
            return;
        }

        /// <summary>
        /// Completes an Amazon import after the user enters a one-time code: orders are fetched
        /// with that code and the "last30" argument, then imported by HandleAmazonPackages with the
        /// same LastAccess cut-off as a normal run.
        /// </summary>
        public async void SendAmazonOTPRequest(string otpCode, DeliversServicesDB service)
        {
            mainActivity.LayoutIconUpdateAmazonVisibility(ViewStates.Visible);
            DateTime lastConnect = DateTimeOffset.Parse(service.LastAccess, CultureInfo.InvariantCulture).DateTime;
            List<ClaseDeliverAmazonLogistics> listOrders = await ClaseAmazonLogin.GetOrdersOTP(service, otpCode, "last30");
            HandleAmazonPackages(listOrders, service, lastConnect);
            mainActivity.LayoutIconUpdateAmazonVisibility(ViewStates.Gone);
        }

        /// <summary>
        /// Imports Amazon orders as new packages. It first collects every local
        /// ClaseDeliverAmazonLogistics parser across all Amazon trackers, then adds each remote
        /// order dated on or after lastConnect's date when no local parser shares its order number,
        /// or when the order is known but no local parser matches its itemId.
        /// </summary>
        private void HandleAmazonPackages(List<ClaseDeliverAmazonLogistics> listOrders, DeliversServicesDB service, DateTime lastConnect)
        {
            //Update DeliverService
            IO.UpdateService(ServicesLogin.Amazon, service.Culture, service.User, DateTime.UtcNow.ToString("s"));

            //Update Packages
            List<ClaseDeliverTracker> localPackages = App.deliverCollection.GetTrackersFromCourier("ClaseDeliverAmazonLogistics");
            List<ClaseDeliverAmazonLogistics> localPackagesParser = new List<ClaseDeliverAmazonLogistics>();
            foreach (ClaseDeliverTracker clase in localPackages)
            {
                foreach (ClaseDeliverParser ab in clase.DeliverTracker)
                {
                    if (ab.nombreProvFix == "ClaseDeliverAmazonLogistics")
                    {
                        // Runs only while serviceAmazonUpdateOrderNumbersFirst is set, and the
                        // flag is cleared after the loop. The order number is taken from the
                        // tracking URL and stored both on the parser and in ClaseDB; the pattern
                        // accepts orderId= or orderID= and captures up to the next &, so
                        // "...orderId=111-22&ref=x" yields "111-22".
                        if (App.settings.serviceAmazonUpdateOrderNumbersFirst)
                        {
                            var id = (Regex.Match(ab.numSeguimiento, @"orderI[d,D]=(?<orderID>.[^&]*)")).Groups.Values.FirstOrDefault(p => p.Name == "orderID");
                            if (id != null)
                            {
                                ab.orderNumberService = id.Value;
                                ClaseDB.UpdateProperty(ClaseDB.TableType.ClaseDeliverParser, ab.id, "orderNumberService", id.Value);
                            }
                        }
                        
                        localPackagesParser.Add((ClaseDeliverAmazonLogistics)ab);
                    }
                }
            }
            App.settings.serviceAmazonUpdateOrderNumbersFirst = false;
            // Order dates are compared by calendar date only, so with lastConnect at 23:00 on some
            // day an order placed at 08:00 that same day still counts, while earlier days are
            // skipped.
            foreach (ClaseDeliverAmazonLogistics order in listOrders)
            {
                //Only get the orders from last connect
                if (order.orderDate.Date >= lastConnect.Date)
                {
                    // localPackage is a lazy query; it is evaluated again by Count and by
                    // FirstOrDefault below.
                    var localPackage = localPackagesParser.Where(p => p.orderNumberService == order.orderNumberService);
                    if (localPackage.Count() == 0)
                    {
                        ClaseDeliverTracker deliver = new ClaseDeliverTracker(order);
                        App.deliverCollection.AddPackage(deliver, false);
                    }
                    else //Found, check with itemID
                    {
                        //Get ID from order
                        var itemMatch = Regex.Match(order.numSeguimiento, @"itemId=\w+");
                        // An order number can cover several items: the first itemId=... text in
                        // the order URL is looked for in each local parser's tracking text, and a
                        // new package is added when none matches, so each item of a known order
                        // becomes its own package.
                        if (itemMatch.Groups.Count != 0)
                        {
                            string itemID = itemMatch.Groups.Values.FirstOrDefault().Value;
                            if (localPackage.FirstOrDefault(p => Regex.Match(p.numSeguimiento, itemID).Success) == null)
                            {
                                ClaseDeliverTracker deliver = new ClaseDeliverTracker(order);
                                App.deliverCollection.AddPackage(deliver, false);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Completes eBay sign-in with the authorization code from the web dialog: the code is
        /// exchanged for tokens, the user profile picks the stored service row, both tokens are
        /// stored through IO.Encrypt with the user name, the row is reloaded to read the new
        /// LastAccess, and orders are imported. A null token response or null user data skips the
        /// import; exceptions are logged.
        /// </summary>
        public async void GetWebViewResults(string auth_code)
        {
            try
            {
                mainActivity.LayoutIconUpdateEbayVisibility(ViewStates.Visible);

                // Exchange the code for an access token
                EbayTokenResponse tokenResponse = await ClaseEbayLogin.GetRefreshToken(auth_code);

                if (tokenResponse != null)
                {
                    var userData = await ClaseEbayLogin.GetUserData(tokenResponse.access_token);

                    if (userData != null)
                    {
                        DeliversServicesDB serviceDB = IO.LoadService(ServicesLogin.eBay, userData.username);
                        // The access time is UTC in the sortable "s" format, which the
                        // invariant-culture parse two lines below reads back.
                        ClaseDB.UpdateService(serviceDB.User, serviceDB.UserName, DateTime.UtcNow.ToString("s"), IO.Encrypt(tokenResponse.access_token, serviceDB.UserName), IO.Encrypt(tokenResponse.refresh_token, serviceDB.UserName));
                        serviceDB = IO.LoadService(ServicesLogin.eBay, userData.username);
                        DateTime lastConnect = DateTimeOffset.Parse(serviceDB.LastAccess, CultureInfo.InvariantCulture).DateTime;
                        HandleEbayRequest(serviceDB, lastConnect);
                    }
                }

                mainActivity.LayoutIconUpdateEbayVisibility(ViewStates.Gone);
            }
            catch (Exception ex)
            {
                App.AddToLog(App.errorSB.eBay, App.errorType.ERROR, $"MainActivityFragment.GetWebViewResults{Environment.NewLine}Exception: {ex}", true, true);
            }
        }

        /// <summary>
        /// Imports eBay orders: remote orders are fetched off the UI thread, local ClaseDeliverEbay
        /// parsers are collected from all eBay trackers, and each order dated on or after
        /// lastConnect's date becomes a new package unless a local parser has the same
        /// numSeguimiento. lastConnect is parsed by the caller before this method passes
        /// DateTime.UtcNow to IO.UpdateService.
        /// </summary>
        private async void HandleEbayRequest(DeliversServicesDB service, DateTime lastConnect)
        {
            List<ClaseDeliverEbay> listOrders = await Task.Run(async () => await ClaseEbayLogin.GetOrders(service));

            //Update DeliverService
            IO.UpdateService(ServicesLogin.eBay, service.Culture, service.User, DateTime.UtcNow.ToString("s"));

            //Update Packages
            List<ClaseDeliverTracker> localPackages = App.deliverCollection.GetTrackersFromCourier("ClaseDeliverEbay");
            List<ClaseDeliverEbay> localPackagesParser = new List<ClaseDeliverEbay>();
            foreach (ClaseDeliverTracker clase in localPackages)
            {
                foreach (ClaseDeliverParser ab in clase.DeliverTracker)
                {
                    if (ab.nombreProvFix == "ClaseDeliverEbay")
                    {
                        localPackagesParser.Add((ClaseDeliverEbay)ab);
                    }
                }
            }
            foreach (ClaseDeliverEbay order in listOrders)
            {
                //Only get the orders from last connect
                if (order.orderDate.Date >= lastConnect.Date)
                {
                    if (localPackagesParser.FirstOrDefault(p => p.numSeguimiento == order.numSeguimiento) == null)
                    {
                        ClaseDeliverTracker deliver = new ClaseDeliverTracker(order);
                        App.deliverCollection.AddPackage(deliver, false);
                    }
                }
            }
        }

        /// <summary>
        /// Merges two package lists for a sync between devices. Packages on both sides, matched by
        /// ClaseDeliverTrackerEqualityComparer, keep the local copy when deliver &gt;= the server
        /// copy, otherwise the server copy. One-sided packages are kept unless their id is in
        /// deletedElements, and surviving server-only ones are also added to ClaseDB. Example:
        /// local {A, B}, server {B', C}, deleted {C} gives {B or B', A}; with nothing deleted it
        /// gives {B or B', A, C}. Any exception returns deliversLocal unchanged.
        /// </summary>
        private List<ClaseDeliverTracker> SyncCompareElements(ClaseSync localSync, ClaseSync serverSync, List<ClaseDeliverTracker> deliversLocal, List<ClaseDeliverTracker> deliversServer, List<string> deletedElements)
        {
            App.errorResult = "SCE00";
            try
            {
                List<ClaseDeliverTracker> resList = new List<ClaseDeliverTracker>();
                ClaseDeliverTrackerEqualityComparer comparer = new ClaseDeliverTrackerEqualityComparer();

                // A lazy query: it is evaluated again by the foreach and by Count() below, against
                // the same lists.
                IEnumerable<ClaseDeliverTracker> elemntesEnSyncServer = deliversLocal.Where(r => deliversServer.Contains(r, comparer));
                List<ClaseDeliverTracker> uniqueLocal = deliversLocal.Except(deliversServer, comparer).ToList();
                List<ClaseDeliverTracker> uniqueServer = deliversServer.Except(deliversLocal, comparer).ToList();

                foreach (ClaseDeliverTracker deliver in elemntesEnSyncServer)
                {
                    ClaseDeliverTracker dlivComp = deliversServer.FirstOrDefault(d => comparer.Equals(d, deliver));
                    if (dlivComp != null)
                    {
                        if (deliver >= dlivComp)
                        {
                            resList.Add(deliver);
                        }
                        else
                        {
                            resList.Add(dlivComp);
                        }
                    }
                }

                //comprobar eliminados
                uniqueLocal.RemoveAll(deliver => deletedElements.Exists(p => p == deliver.id));
                // Together with the line above, deleted ids filter only the one-sided lists; a
                // package present on both sides stays in the result even if its id is listed.
                uniqueServer.RemoveAll(deliver => deletedElements.Exists(p => p == deliver.id));

                //añadir exclusivos resantes
                resList.AddRange(uniqueLocal);

                //añadir exclusivos solo servidor
                resList.AddRange(uniqueServer);
                // Only server-only packages are inserted here; the whole merged list reaches
                // ClaseDB later through LoadData's UpdateAllDelivers.
                foreach (var elem in uniqueServer)
                {
                    ClaseDB.AddDeliver(elem);
                }

                //comprobar fechas
                if (elemntesEnSyncServer.Count() == 0)
                {
                    // When the two lists share no package and only one side has packages left, the
                    // side with the later Fecha fills the result: server-only packages when the
                    // server state is newer, local-only ones when the local state is newer.
                    if (uniqueLocal.Count() == 0 && uniqueServer.Count() != 0)
                    {
                        if (localSync.Fecha < serverSync.Fecha)

                        {
                            resList.Clear();
                            resList.AddRange(uniqueServer);
                        }
                    }
                    else if (uniqueLocal.Count() != 0 && uniqueServer.Count() == 0)
                    {
                        if (localSync.Fecha > serverSync.Fecha)
                        {
                            resList.Clear();
                            resList.AddRange(uniqueLocal);
                        }
                    }
                }

                return resList;
            }
            catch
            {
                return deliversLocal;
            }
        }

        /// <summary>
        /// Builds file instructions by comparing the File names listed in two sync states, using
        /// GetDateFromElement for files present in both. serverToLocal gives "UP" for shared files
        /// newer on the server and for server-only files. Otherwise it gives "UP" for shared files
        /// newer locally and for local-only files, and "DEL" for server-only files. Example: local
        /// {a, b}, server {b, c}, b newer locally, serverToLocal false yields UP b, UP a, DEL c.
        /// </summary>
        private List<ClaseSyncInstructions> GenerateInstructionsFromSyncFile(bool serverToLocal, ClaseSync syncLocal, ClaseSync syncServer)
        {
            App.errorResult = "MPGIF00";
            List<ClaseSyncInstructions> instructions = new List<ClaseSyncInstructions>();

            List<string> filesServer = new List<string>();
            List<string> filesLocal = new List<string>();
            foreach (ClaseSyncElements item in syncServer.Elements)
            {
                filesServer.Add(item.File);
            }
            foreach (ClaseSyncElements item in syncLocal.Elements)
            {
                filesLocal.Add(item.File);
            }
            string[] arrServer = filesServer.ToArray();
            string[] filesLocal2 = filesLocal.ToArray();


            if (serverToLocal)
            {

                var listIntersectFiles = arrServer.Where(r => filesLocal2.Contains(r));
                var listServerFiles = arrServer.Except(filesLocal2);

                foreach (string file in listIntersectFiles)
                {
                    if (syncServer.GetDateFromElement(file) > syncLocal.GetDateFromElement(file))
                    {
                        instructions.Add(new ClaseSyncInstructions("UP", file));
                    }
                }
                foreach (string file in listServerFiles)
                {
                    instructions.Add(new ClaseSyncInstructions("UP", file));
                }
            }
            else
            {
                var listIntersectFiles = arrServer.Where(r => filesLocal2.Contains(r));
                var listServerFiles = arrServer.Except(filesLocal2);
                var listLocalFiles = filesLocal2.Except(arrServer);

                foreach (string file in listIntersectFiles)
                {
                    if (syncLocal.GetDateFromElement(file) > syncServer.GetDateFromElement(file))
                    {
                        instructions.Add(new ClaseSyncInstructions("UP", file));
                    }
                }
                foreach (string file in listLocalFiles)
                {
                    instructions.Add(new ClaseSyncInstructions("UP", file));
                }
                foreach (string file in listServerFiles)
                {
                    instructions.Add(new ClaseSyncInstructions("DEL", file));
                }
            }
            return instructions;
        }

        /// <summary>
        /// Ties the activity's sync indicator to App.syncState.Syncing. The handler is attached to
        /// whichever object App.syncState holds at the call, so it has to be called again after
        /// App.syncState is replaced, as InitDoSync does after each new or reloaded state.
        /// </summary>
        private void InitSyncProperty()
        {
            App.syncState.PropertyChanged += (o, e) =>
            {
                mainActivity.LayoutSyncVisibility(App.syncState.Syncing);
                return;
            };
        }

        /// <summary>
        /// Wires the list: multi-select is turned off, a new LinearLayoutManager is attached, and
        /// an adapter is created only when none exists yet. Swipes left and right, with no drag
        /// directions, go to MainListRecyclerTouchHelper with this fragment as listener, and item
        /// touches go through MainListItemClickListener. Each call adds another touch helper and
        /// item touch listener to the same RecyclerView.
        /// </summary>
        public void SetupRecyclerView()
        {
            mainActivity.isMultiSelect = false;
            mRecyclerView.LongClickable = true;
            mMainListLinearLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(mainActivity);
            mRecyclerView.SetLayoutManager(mMainListLinearLayoutManager);
            // The adapter gets its own copy of the collection, so later collection changes reach
            // it only through UpdateList.
            var traks = new List<ClaseDeliverTracker>(App.deliverCollection.ToList()); //toquecutre

            if (mAdapter == null)
            {
                mAdapter = new MainListRecyclerAdapter(traks, mRecyclerView, mainActivity);
            }
            mRecyclerView.SetAdapter(mAdapter);

            // Set up item touch helper
            ItemTouchHelper.SimpleCallback itemTouchHelperCallback = new MainListRecyclerTouchHelper(0, ItemTouchHelper.Left | ItemTouchHelper.Right, this);
            new AndroidX.RecyclerView.Widget.ItemTouchHelper(itemTouchHelperCallback).AttachToRecyclerView(mRecyclerView);
            // Set up the touch listener
            mRecyclerView.AddOnItemTouchListener(new MainListItemClickListener(mainActivity, mRecyclerView, new MainListOnItemClickListener(mainActivity)));
        }

        private void InitPropertyChanged(ClaseDeliverTracker deliver)
        {
            deliver.PropertyChanged += DeliverPropertyChanged_Event;
        }

        private void RemovePropertyChanged(ClaseDeliverTracker deliver)
        {
            if (deliver != null)
            {
                deliver.PropertyChanged -= DeliverPropertyChanged_Event;
            }
        }

        /// <summary>
        /// Only the listed tracker properties trigger a redraw; a change to any of them rebuilds
        /// the whole list through UpdateList, and other properties are ignored. A property newly
        /// shown in the list needs its own case here to refresh it.
        /// </summary>
        void DeliverPropertyChanged_Event(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ClaseDeliverTracker.estadoActual):
                case nameof(ClaseDeliverTracker.showUpdating):
                case nameof(ClaseDeliverTracker.nombre):
                case nameof(ClaseDeliverTracker.isLost):
                case nameof(ClaseDeliverTracker.pathImage):
                case nameof(ClaseDeliverTracker.entregado):
                case nameof(ClaseDeliverTracker.isUpdated):
                case nameof(ClaseDeliverTracker.error):
                case nameof(ClaseDeliverTracker.isOpened):
                case nameof(ClaseDeliverTracker.timeEstimated):
                case nameof(ClaseDeliverTracker.showCompleted):
                case nameof(ClaseDeliverTracker.isUpdating):
                case nameof(ClaseDeliverTracker.isArchived):
                    UpdateList();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Multi-select state lives on the activity; SetupRecyclerView resets it to false.
        /// </summary>
        public bool GetMultiSelect()
        {
            return mainActivity.isMultiSelect;
        }

        /// <summary>
        /// Replaces stored and in-memory packages with listTrackers: the list goes to
        /// ClaseDB.UpdateAllDelivers, then the shared collection is re-initialised with the save
        /// and upload options passed in. The placeholder is updated without a redraw.
        /// </summary>
        private void LoadData(List<ClaseDeliverTracker> listTrackers, bool forceSave = false, bool uploadSyncServer = false)
        {
            ClaseDB.UpdateAllDelivers(listTrackers);
            App.deliverCollection.Init(listTrackers, forceSave, uploadSyncServer);
            SetImgNoPackagesVisibility(false);
        }

        /// <summary>
        /// Reloads packages with IO.LoadDataDelivers when the collection is empty or when fromSync
        /// is true; otherwise the in-memory collection is kept as it is.
        /// </summary>
        private void LoadData(bool fromSync = false)
        {
            if (App.deliverCollection.ItemCount == 0 || fromSync)
            {
                App.deliverCollection.Init(IO.LoadDataDelivers(), false, false);
            }
            SetImgNoPackagesVisibility(false);
        }

        /// <summary>
        /// SetupRecyclerView keeps an adapter set here instead of creating a new one.
        /// </summary>
        public void SetStateData(MainListRecyclerAdapter data)
        {
            mAdapter = data;
        }

        public MainListRecyclerAdapter GetStateData()
        {
            return mAdapter;
        }

        /// <summary>
        /// Redraws from a fresh snapshot on the UI thread: a temporary
        /// FilteredClaseDeliverCollection is filled from the shared collection's original list and
        /// its ToList result goes to the adapter, while the shared collection only refreshes its
        /// own view. The placeholder is then updated with false, which keeps
        /// SetImgNoPackagesVisibility from calling back into UpdateList.
        /// </summary>
        public void UpdateList()
        {
            mainActivity.RunOnUiThread(() =>
            {
                var abcApp = new FilteredClaseDeliverCollection();
                abcApp.Init(App.deliverCollection.ToOriginalList());
                App.deliverCollection.RefreshView();
                mAdapter.UpdateList(abcApp.ToList());
                SetImgNoPackagesVisibility(false);
            });
        }

        /// <summary>
        /// Shows the placeholder only when the collection exists and holds no items: a null
        /// collection gives a null count, which is not 0, so the placeholder hides. With updateList
        /// true the list is redrawn as well.
        /// </summary>
        public void SetImgNoPackagesVisibility(bool updateList = true)
        {
            if (mImgNoPackages == null)
                return;

            mImgNoPackages.Visibility = App.deliverCollection?.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            if (updateList)
            {
                UpdateList();
            }
        }

        public void RecyclerViewRequestFocus()
        {
            mRecyclerView.RequestFocus();
        }

        public void AddFabShow(bool show)
        {
            if (show)
                mAddFab.Show();
            else
                mAddFab.Hide();
        }

        /// <summary>
        /// showAd is true when a local or local-pro setting is on or the device is a tablet, and
        /// true hides the banner. Otherwise the banner loads a plain AdRequest and the list gets a
        /// 52 dp bottom margin; with the banner hidden the margin is 0. The margin object is read
        /// from mSwipe and assigned to mRecyclerView.
        /// </summary>
        public void ShowAdView()
        {
            bool showAd = App.settings.isLocalEnabled || App.settings.isLocalProEnabled || App.IsTablet(Context, null);
            mAdView.Visibility = showAd ? ViewStates.Gone : ViewStates.Visible;
            if (!showAd)
            {
                var adRequest = new AdRequest.Builder()
                    .Build();
                mAdView.LoadAd(adRequest);
            }
            var layoutParams = (ViewGroup.MarginLayoutParams)mSwipe.LayoutParameters;
            layoutParams.SetMargins(0, 0, 0, showAd ? 0 : Converters.GetPixelsFromDps(Context, 52));
            mRecyclerView.LayoutParameters = layoutParams;
        }

        /// <summary>
        /// Offers clipboard tracking numbers for import, only when isLocalProEnabled and
        /// startupCheckClipboardEnabled are both set. Text without a newline is one number; text
        /// with newlines is split into distinct lines, already tracked ones are dropped and the
        /// rest re-joined. One matching courier opens DialogAddPackageClipboard preset to that
        /// courier's name and small image, several open it without a courier, and none shows
        /// nothing. Exceptions are caught and ignored.
        /// </summary>
        private async void GetClipboardText()
        {
            //Check if its enabled for the selected plan
            if (App.settings.isLocalProEnabled && App.settings.startupCheckClipboardEnabled)
            {
                try
                {
                    if (Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.HasText)
                    {
                        var numbers = await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.GetTextAsync();
                        // Trimming first means a single number with a trailing newline still takes
                        // the single-number path; a number already tracked opens no dialog.
                        numbers = numbers.Trim();
                        if (!numbers.Contains("\n"))
                        {
                            if (!App.deliverCollection.Exists(numbers))
                            {
                                var regex = RegexNumbers.GetAutoParsers(numbers);
                                if (regex.Count > 0)
                                {
                                    if (regex.Count == 1)
                                    {
                                        ClaseDeliverParser parser = new ClaseDeliverAuto();
                                        var newParser = parser.GetAutoParsers(numbers, false).First();
                                        var inflater = this.LayoutInflater.Inflate(Resource.Layout.content_add_package, null);
                                        DialogAddPackageClipboard dialogAdd = new DialogAddPackageClipboard(mainActivity, numbers, newParser.nombreProv, newParser.pathImageSmall);
                                        dialogAdd.Show(mainActivity.SupportFragmentManager, "dialog_clipboard");
                                    }
                                    else
                                    {
                                        var inflater = this.LayoutInflater.Inflate(Resource.Layout.content_add_package, null);
                                        DialogAddPackageClipboard dialogAdd = new DialogAddPackageClipboard(mainActivity, numbers);
                                        dialogAdd.Show(mainActivity.SupportFragmentManager, "dialog_clipboard");
                                    }
                                }
                            }
                        }
                        else
                        {
                            string[] linesTrackers = { "\n" };
                            string numListStr = "";
                            // Split with a count of 15 returns at most 15 parts and leaves the
                            // rest in the last one: 20 lines yield 14 single lines plus one part
                            // holding the last six lines joined by newlines. Distinct then removes
                            // repeated lines.
                            var trackersList = numbers.Split(linesTrackers, 15, StringSplitOptions.RemoveEmptyEntries).ToList().Distinct().ToList();
                            foreach (var num in trackersList)
                            {
                                var numUpper = num;
                                if (!App.deliverCollection.Exists(numUpper))

                                {
                                    if (string.IsNullOrEmpty(numListStr))
                                    {
                                        numListStr = numUpper;
                                    }
                                    else
                                    {
                                        numListStr = numListStr + "\n" + numUpper;
                                    }
                                }
                            }

                            // A courier list comes back only when every remaining line matches
                            // exactly the same couriers; otherwise it is empty and no dialog
                            // opens. If every line was already tracked, numListStr is empty, which
                            // also yields an empty list.
                            List<string> regex = GetTrackersStringListFromMultiNumber(numListStr);

                            if (regex.Count > 0)
                            {
                                if (regex.Count == 1)
                                {
                                    ClaseDeliverParser parser = new ClaseDeliverAuto();
                                    // The courier name and image come from the first remaining
                                    // line, since every line matched the same single courier.
                                    var newParser = parser.GetAutoParsers(numListStr.Split(linesTrackers, 2, StringSplitOptions.RemoveEmptyEntries).ToList().First(), false).First();
                                    var inflater = this.LayoutInflater.Inflate(Resource.Layout.content_add_package, null);
                                    DialogAddPackageClipboard dialogAdd = new DialogAddPackageClipboard(mainActivity, numListStr, newParser.nombreProv, newParser.pathImageSmall);
                                    dialogAdd.Show(mainActivity.SupportFragmentManager, "dialog_clipboard");
                                }
                                else
                                {
                                    var inflater = this.LayoutInflater.Inflate(Resource.Layout.content_add_package, null);
                                    DialogAddPackageClipboard dialogAdd = new DialogAddPackageClipboard(mainActivity, numListStr);
                                    dialogAdd.Show(mainActivity.SupportFragmentManager, "dialog_clipboard");
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same agreement rule as GetTrackersStringListFromMultiNumber, but with ClaseDeliverAuto
        /// parser collections and each line trimmed and upper-cased first. Each line's collection
        /// is compared with the first one's by count and Except, and the first is returned only
        /// when all agree. Example: lines giving {X, Y} and {X, Y} return {X, Y}; {X, Y} and {X}
        /// return an empty collection.
        /// </summary>
        private ObservableCollection<ClaseDeliverParser> GetTrackersListFromMultiNumber(string numbersText)
        {
            string[] linesTrackers = { "\n" };
            var listNumbers = numbersText.Split(linesTrackers, 15, StringSplitOptions.RemoveEmptyEntries).ToList().Distinct();
            if (listNumbers.Count() > 0)
            {
                List<ObservableCollection<ClaseDeliverParser>> newParserList = new List<ObservableCollection<ClaseDeliverParser>>();
                foreach (string num in listNumbers)
                {
                    ClaseDeliverParser parser = new ClaseDeliverAuto();
                    newParserList.Add(parser.GetAutoParsers(num.Trim().ToUpper(), false));
                }

                bool canAddParsers = newParserList.Count > 0;
                foreach (var newParser in newParserList)
                {
                    var elemDif = newParserList.First().Except(newParser);
                    canAddParsers = canAddParsers && newParserList.First().Count() == newParser.Count() && elemDif.Count() == 0;
                }

                if (canAddParsers)
                {
                    return newParserList.First();
                }
            }
            return new ObservableCollection<ClaseDeliverParser>();
        }

        /// <summary>
        /// Returns the courier list shared by every line, or an empty list. Each distinct part of
        /// the split (at most 15, as in GetClipboardText) is matched with
        /// RegexNumbers.GetAutoParsers; a line agrees when its list has the same count as the first
        /// line's and holds every entry of it. Lines giving {P} and {P} return {P}; {P} and {P, Q}
        /// differ in count and return an empty list.
        /// </summary>
        private List<string> GetTrackersStringListFromMultiNumber(string numbersText)
        {
            string[] linesTrackers = { "\n" };
            var listNumbers = numbersText.Split(linesTrackers, 15, StringSplitOptions.RemoveEmptyEntries).ToList().Distinct();
            if (listNumbers.Count() > 0)
            {
                List<List<string>> newParserList = new List<List<string>>();
                foreach (string num in listNumbers)
                {
                    newParserList.Add(RegexNumbers.GetAutoParsers(num));
                }

                bool canAddParsers = newParserList.Count > 0;

                foreach (var newParser in newParserList)
                {
                    var elemDif = newParserList.First().Except(newParser);
                    canAddParsers = canAddParsers && newParserList.First().Count() == newParser.Count() && elemDif.Count() == 0;
                }

                if (canAddParsers)
                {
                    return newParserList.First();
                }
            }
            return new List<string>();
        }

        public void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction, int position)
        {

        }

        /// <summary>
        /// Handles a swipe option for the row at position, resolved by id through the shared
        /// collection. 0 deletes through the activity's multi-select path, 1 updates the package
        /// with true, and 2 flips manualDelivered, stamping the current time when set or
        /// DateTime.MinValue when cleared, and writes both values to ClaseDB. Other values do
        /// nothing.
        /// </summary>
        public async void OnSwiped(int optionSwipe, int position)
        {
            string id = this.mAdapter.GetItem(position).id;
            ClaseDeliverTracker deliver = App.deliverCollection.GetItem(id);
            switch (optionSwipe)
            {
                case 0:
                    //Delete
                    mainActivity.MultiSelect(position, true);
                    mainActivity.DeletePackages();
                    break;
                case 1:
                    await deliver.Update(true);
                    break;
                case 2:
                    //MarkCollected
                    bool delivered = deliver.manualDelivered;
                    deliver.manualDelivered = !delivered;
                    if (deliver.manualDelivered)
                    {
                        deliver.timeManualDelivered = DateTime.Now;
                    }
                    else
                    {
                        deliver.timeManualDelivered = DateTime.MinValue;
                    }
                    ClaseDB.UpdateProperty(ClaseDB.TableType.ClaseDeliverTracker, deliver.id, "manualDelivered", deliver.manualDelivered);
                    ClaseDB.UpdateProperty(ClaseDB.TableType.ClaseDeliverTracker, deliver.id, "timeManualDelivered", deliver.timeManualDelivered);
                    break;
                default:
                    break;
            }
        }
    }
}
