/*
 * Feeds and draws the home-screen list widgets of deliveries. WidgetListProvider builds each
 * widget's frame (title, theme colours, buttons, footer) and binds its list to a service intent
 * carrying the widget id. ListProvider, the factory behind a list, reads that id, loads all
 * deliveries, sorts and filters them by that widget's stored settings and renders one row per
 * delivery. Refreshes travel as a custom data-updated broadcast from UpdateAppWidget, which
 * rebuilds the frame and tells the list to reload, making ListProvider repopulate. A repeating
 * alarm and the static widgetTimer restart refreshing after the process is recreated, and both
 * classes call InitAppVars before reading shared state.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Content;
using Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.Appwidget;
using Exception = Java.Lang.Exception;
using Android.Views;
using Android.OS;
using Java.Text;
using static Android.Provider.ContactsContract.CommonDataKinds;

using System.Threading;

using Android.Provider;
using Android.Util;
using System.Timers;

namespace Packages_Tracker
{
    /// <summary>
    /// One instance serves one widget's list: its id and settings are fixed at construction, and
    /// listItemList holds the rows in display order between data-change notifications.
    /// </summary>
    public class ListProvider : Java.Lang.Object, RemoteViewsService.IRemoteViewsFactory
    {
        private Context context = null;
        private WidgetSettingsListProvider settingsWidget = null;
        private List<ClaseDeliverTracker> listItemList = new List<ClaseDeliverTracker>();
        private int appWidgetId;

        public ListProvider(Context context, Intent intent)
        {
            this.context = context;
            // The extra is put on the service intent in UpdateWidgetListView; without it the id is
            // InvalidAppwidgetId, and settings are looked up for that id.
            appWidgetId = intent.GetIntExtra("appWidgetId", AppWidgetManager.InvalidAppwidgetId);

            // Shared app state must exist before settings and deliveries are read, since the
            // factory can run in a process where no activity has started.
            WidgetListProvider.InitAppVars(context);
            settingsWidget = WidgetSettingsParser.GetWidgetListProviderSettings(appWidgetId);

            PopulateListItem();
        }

        public int Count
        {
            get
            {
                return listItemList.Count;
            }
        }

        public bool HasStableIds => true;

        public RemoteViews LoadingView => null;

        public int ViewTypeCount => 1;


        public long GetItemId(int position)
        {
            return position;
        }

        public RemoteViews GetViewAt(int position)
        {
            try
            {
                // A position at or past the current count, or any exception while building the
                // row, returns LoadingView, which is null.
                if (position < Count)
                {
                    RemoteViews rv = new RemoteViews(context.PackageName, Resource.Layout.widget_list_transparent_item);

                    ClaseDeliverTracker deliver = listItemList.ElementAt(position);

                    // Theme 0 or any value other than 1 and 2 keeps the default text colour;
                    // themes 1 and 2 pick their own title colour and share a lighter metadata
                    // colour.
                    int foregroundColor = Resource.Color.TextDefaultColor;
                    Android.Graphics.Color colorFuente = context.Resources.GetColor(foregroundColor, null);
                    Android.Graphics.Color colorFuenteMetadata = Android.Graphics.Color.ParseColor("#8E8E8E");

                    if ((settingsWidget.theme == 1) || (settingsWidget.theme == 2))
                    {
                        if ((settingsWidget.theme == 1))
                        {
                            //Negro
                            colorFuente = context.Resources.GetColor(Resource.Color.TextBlackColor, null);
                        }
                        else
                        {
                            //Blanco
                            colorFuente = context.Resources.GetColor(Resource.Color.TextGreyColor, null);
                        }

                        colorFuenteMetadata = Android.Graphics.Color.ParseColor("#C0C0C0");
                    }

                    rv.SetTextViewText(Resource.Id.widget_item_trackername, deliver.nombreLong);
                    rv.SetTextColor(Resource.Id.widget_item_trackername, colorFuente);

                    rv.SetTextViewText(Resource.Id.widget_item_status, deliver.estadoActual);

                    rv.SetTextViewText(Resource.Id.widget_item_currentstatus_time, deliver.timeLastTimeEstadoActualString);
                    rv.SetTextColor(Resource.Id.widget_item_currentstatus_time, colorFuenteMetadata);

                    // Location rows follow the delivery's own visibility only when the widget
                    // setting is 1; any other value hides them.
                    rv.SetViewVisibility(Resource.Id.widget_item_location_layout, settingsWidget.listElementShowLocation == 1 ? deliver.locationViewStates : ViewStates.Gone);
                    rv.SetViewVisibility(Resource.Id.widget_item_locationTo_layout, settingsWidget.listElementShowLocation == 1 ? deliver.locationToViewStates : ViewStates.Gone);

                    rv.SetTextViewText(Resource.Id.widget_item_location_myLocation, deliver.locationActual);
                    rv.SetTextColor(Resource.Id.widget_item_location_myLocation, colorFuenteMetadata);

                    rv.SetTextViewText(Resource.Id.widget_item_location_locationTo, deliver.locationToActual);
                    rv.SetTextColor(Resource.Id.widget_item_location_locationTo, colorFuenteMetadata);

                    // The drawable is resolved by name at run time, and GetIdentifier yields 0
                    // when no drawable has that name.
                    int imagen = context.Resources.GetIdentifier(deliver.pathImageSmall, "drawable", context.PackageName);
                    rv.SetImageViewResource(Resource.Id.widget_item_mainimage, imagen);

                    // Same rule as the location rows: the delivery's error visibility applies only
                    // when the setting is 1.
                    rv.SetViewVisibility(Resource.Id.widget_item_error, settingsWidget.listElementShowError == 1 ? deliver.showError : ViewStates.Gone);
                    rv.SetViewVisibility(Resource.Id.widget_item_fab_check, deliver.showCompleted);
                    rv.SetViewVisibility(Resource.Id.widget_item_fab_archived, deliver.isArchived ? ViewStates.Visible : ViewStates.Gone);
                    rv.SetViewVisibility(Resource.Id.widget_item_fab_lost, deliver.isLost ? ViewStates.Visible : ViewStates.Gone);

                    rv.SetViewVisibility(Resource.Id.widget_item_estimated_layout, settingsWidget.listElementShowEstimated == 1 ? deliver.timeEstimatedCountToNowViewStates : ViewStates.Gone);
                    rv.SetTextViewText(Resource.Id.widget_item_estimated_text, deliver.timeEstimatedCountToNowString);

                    // Next, Set a fill-intent, which will be used to fill in the pending intent template
                    // that is set on the collection view in WidgetLlistProvider.
                    var fillInIntent = new Intent();

                    // The id is merged into the pending intent template set on the list in
                    // UpdateWidgetListView, so tapping a row opens MainActivity with this
                    // delivery's id.
                    fillInIntent.PutExtra("idWidget", deliver.id);
                    rv.SetOnClickFillInIntent(Resource.Id.widget_item_layout, fillInIntent);

                    // Return the RemoteViews object.
                    return rv;
                }
                else
                {
                    return LoadingView;
                }
            }
            catch
            {
                return LoadingView;
            }
        }


        public void OnCreate()
        {
        }

        /// <summary>
        /// Runs after NotifyAppWidgetViewDataChanged for this widget's list and reloads from
        /// storage; settingsWidget is not read again, so the settings from construction still
        /// apply.
        /// </summary>
        public void OnDataSetChanged()
        {
            PopulateListItem();
        }

        /// <summary>
        /// Drops the rows when the factory is torn down.
        /// </summary>
        public void OnDestroy()
        {
            if (listItemList != null)
            {
                listItemList.Clear();
            }
        }

        /// <summary>
        /// Builds listItemList in three steps: load every delivery, order them by listElementSort,
        /// then narrow them by listElementVisible. The LINQ queries are deferred, so an exception
        /// from sorting or filtering surfaces in AddRange inside the try. The catch then fills the
        /// list with every delivery in stored order.
        /// </summary>
        private void PopulateListItem()
        {
            List<ClaseDeliverTracker> list = new List<ClaseDeliverTracker>(global::Classes.IO.LoadDataDelivers());

            IEnumerable<ClaseDeliverTracker> query = null, queryBackup = null;

            // queryBackup keeps the unsorted, unfiltered list for the catch branch.
            query = list;
            queryBackup = list;

            try
            {

                // listElementSortAscDesc 0 means ascending and any other value descending; a sort
                // value outside 0 to 4 leaves the stored order.
                switch (settingsWidget.listElementSort)
                {
                    case 0:
                        if (settingsWidget.listElementSortAscDesc == 0)
                        {
                            query = from deliver in query
                                    orderby deliver.timeStart ascending
                                    select deliver;
                        }
                        else
                        {
                            query = from deliver in query
                                    orderby deliver.timeStart descending
                                    select deliver;
                        }
                        break;

                    case 1:
                        if (settingsWidget.listElementSortAscDesc == 0)
                        {
                            query = from deliver in query
                                    orderby deliver.timeLastTimeEstadoActual ascending
                                    select deliver;
                        }
                        else
                        {
                            query = from deliver in query
                                    orderby deliver.timeLastTimeEstadoActual descending
                                    select deliver;
                        }
                        break;

                    case 2:
                        if (settingsWidget.listElementSortAscDesc == 0)
                        {
                            query = from deliver in query
                                    orderby deliver.nombreProv ascending
                                    select deliver;
                        }
                        else
                        {
                            query = from deliver in query
                                    orderby deliver.nombreProv descending
                                    select deliver;
                        }
                        break;

                    // Undelivered deliveries come first, ordered by estimated time, then delivered
                    // ones ordered by last status time. The chosen direction applies to both
                    // groups, and Concat keeps them apart. Example, ascending: undelivered
                    // estimated for day 5 and day 2 plus delivered updated day 1 and day 3 give
                    // day 2, day 5, day 1, day 3.
                    case 3:

                        IEnumerable<ClaseDeliverTracker> queryEstimated = null, queryCurrentStatus = null;

                        queryEstimated = from deliver in query
                                         where deliver.entregado == false
                                         select deliver;

                        queryCurrentStatus = from deliver in query
                                             where deliver.entregado == true
                                             select deliver;

                        if (settingsWidget.listElementSortAscDesc == 0)
                        {
                            queryEstimated = from deliver in queryEstimated
                                             orderby deliver.timeEstimated ascending
                                             select deliver;

                            queryCurrentStatus = from deliver in queryCurrentStatus
                                                 orderby deliver.timeLastTimeEstadoActual ascending
                                                 select deliver;

                            query = queryEstimated.Concat(queryCurrentStatus);

                        }
                        else
                        {
                            queryEstimated = from deliver in queryEstimated
                                             orderby deliver.timeEstimated descending
                                             select deliver;

                            queryCurrentStatus = from deliver in queryCurrentStatus
                                                 orderby deliver.timeLastTimeEstadoActual descending
                                                 select deliver;
                            



                            query = queryEstimated.Concat(queryCurrentStatus);

                        }

                        break;

                    // Ordering by a bool puts false before true when ascending, so undelivered
                    // deliveries lead; descending puts delivered ones first.
                    case 4:
                        if (settingsWidget.listElementSortAscDesc == 0)
                        {
                            query = from deliver in query
                                    orderby deliver.entregado ascending
                                    select deliver;
                        }
                        else
                        {
                            query = from deliver in query
                                    orderby deliver.entregado descending
                                    select deliver;
                        }
                        break;
                }


                // Values from 0 up to but not including App.maxElementsFilter pick a fixed filter;
                // anything else, negatives included, filters by provider. An in-range value
                // without a case below applies no filter.
                if (settingsWidget.listElementVisible >= 0 && settingsWidget.listElementVisible < App.maxElementsFilter)
                {


                    switch (settingsWidget.listElementVisible)
                    {
                        case 0:
                            break;

                        case 1:
                            query = from deliver in query
                                    where deliver.entregado == true
                                    select deliver;

                            break;

                        case 2:
                            query = from deliver in query
                                    where deliver.entregado == false
                                    select deliver;

                            break;

                        // Keeps undelivered deliveries plus recent ones. Those delivered without
                        // manual marking pass when their last status date is at most
                        // listElementJustDeliveredDays + 1 days before today, and manually
                        // delivered ones pass by the manual date. Example: with the setting 2,
                        // dates 3 days back pass and 4 days back fail. The day count comes from
                        // App.settings, not this widget's settings.
                        case 3:
                            query = from deliver in query
                                    where ((deliver.entregado == false) || ((deliver.entregado == true) && (deliver.IsEntregadoWithoutManual()) && ((System.DateTime.Now.Date - deliver.timeLastTimeEstadoActual.Date).TotalDays <= ((double)App.settings.listElementJustDeliveredDays + 1))) || ((deliver.manualDelivered == true) && ((System.DateTime.Now.Date - deliver.timeManualDelivered.Date).TotalDays <= ((double)App.settings.listElementJustDeliveredDays + 1))))
                                    select deliver;
                            break;

                        case 4:
                            query = from deliver in query
                                    where deliver.isArchived == true
                                    select deliver;

                            break;
                    }
                }
                else
                {
                    // The provider key is matched with a trailing slash, so a key does not match a
                    // longer key that merely begins with it.
                    query = from deliver in query
                            where deliver.nombreProvFilter.Contains(settingsWidget.listElementVisibleFixString + "/")
                            select deliver;
                }

                // Clearing before AddRange replaces the previous rows instead of appending to
                // them.
                listItemList.Clear();
                listItemList.AddRange(query);
            }
            catch
            {
                listItemList.Clear();
                listItemList.AddRange(queryBackup);
            }
        }
    }

    [global::Android.Content.BroadcastReceiver(Name = "com.telrirex.Packages_Tracker.WidgetListProvider", 
        Enabled = true, Label = "@string/WidgetListLabel", Exported = false)]
    [global::Android.App.IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_UPDATE", "com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED" })]
    [global::Android.App.MetaData("android.appwidget.provider", Resource = "@xml/appwidgetlistprovider")]

    public class WidgetListProvider : AppWidgetProvider
    {
        // Apart from being disabled in OnDisabled, this serves as a flag: non-null means OnUpdate
        // has already started a refresh in this process, so the alarm receiver skips its own.
        // Being static, it is null again whenever the process is recreated.
        public static System.Timers.Timer widgetTimer = null;

        // Pushes a freshly built frame to each widget being updated, triggers a full data refresh
        // the first time in this process, and reschedules the wake-up alarm.
        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            int count = appWidgetIds.Length;
            for (int i = 0; i < count; i++)
            {
                int appWidgetId = appWidgetIds[i];
                RemoteViews remoteView = UpdateWidgetListView(context, appWidgetId);
                appWidgetManager.UpdateAppWidget(appWidgetId, remoteView);
            }

            // The first OnUpdate in a process sets the flag and broadcasts a data refresh so every
            // list loads; later updates only rebuild the frames.
            if (widgetTimer == null)
            {
                widgetTimer = new System.Timers.Timer();
                UpdateAppWidget(context);
            }

            AlarmManager am = (AlarmManager)context.GetSystemService(Context.AlarmService);
            Intent alarmIntent = new Intent(context, typeof(WidgetAlarmReceiver));
            alarmIntent.SetAction("com.telrirex.Packages_Tracker.WIDGET_WAKEUP");
            // Request code 0 with the same action and component is what OnDisabled looks up to
            // cancel; CancelCurrent replaces any earlier PendingIntent so the alarm is rescheduled
            // rather than duplicated.
            PendingIntent alarmPendingIntent = PendingIntent.GetBroadcast(context, 0, alarmIntent, PendingIntentFlags.CancelCurrent | PendingIntentFlags.Immutable);
            // Fires at once, then every 120000 ms, which is two minutes of elapsed time since
            // boot; this alarm type does not wake a sleeping device, so firings wait until it is
            // awake.
            am.SetRepeating(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime(), 120000, alarmPendingIntent);

            base.OnUpdate(context, appWidgetManager, appWidgetIds);
        }

        // Builds the non-list part of one widget: layout, click targets, list adapter binding,
        // theme colours, filter title and icon, and footer.
        private RemoteViews UpdateWidgetListView(Context context, int appWidgetId)
        {
            InitAppVars(context);
            WidgetSettingsListProvider settingsWidget = WidgetSettingsParser.GetWidgetListProviderSettings(appWidgetId);

            //which layout to show on widget
            RemoteViews remoteView = new RemoteViews(context.PackageName, Resource.Layout.widget_list_transparent_layout);

            //setting an empty view in case of no data (openning the activity)
            remoteView.SetEmptyView(Resource.Id.widget_list_transparent_list, Resource.Id.widget_list_transparent_emptyView);

            //Adding elements to the widget

            Intent pendingIntent = new Intent(context, typeof(MainActivity));
            // Row fill-in intents are merged into this template, so it must be Mutable; the
            // shortcut intents below carry fixed extras and stay Immutable.
            PendingIntent pendingOpenAppIntent = PendingIntent.GetActivity(context, 0, pendingIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Mutable);

            remoteView.SetPendingIntentTemplate(Resource.Id.widget_list_transparent_list, pendingOpenAppIntent);

            Intent shortcutIntentNew = new Intent(context, typeof(MainActivity));
            shortcutIntentNew.PutExtra("shortcut", "add_new");
            // PendingIntents that differ only in extras count as the same one, so the two
            // shortcuts use distinct request codes; with a shared code, UpdateCurrent would
            // overwrite one shortcut's extra with the other's.
            PendingIntent pendingNewIntent = PendingIntent.GetActivity(context, 16584, shortcutIntentNew, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            remoteView.SetOnClickPendingIntent(Resource.Id.widget_list_transparent_fab, pendingNewIntent);

            Intent shortcutIntentOpenApp = new Intent(context, typeof(MainActivity));
            shortcutIntentOpenApp.PutExtra("shortcut", "open_app");
            PendingIntent pendingOpenAppShortcutIntent = PendingIntent.GetActivity(context, 16585, shortcutIntentOpenApp, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            remoteView.SetOnClickPendingIntent(Resource.Id.widget_list_transparent_image, pendingOpenAppShortcutIntent);

            //RemoteViews Service needed to provide adapter for ListView
            Intent svcIntent2 = new Intent(context, typeof(WidgetListService));
            svcIntent2.PutExtra("appWidgetId", appWidgetId);
            // Encoding the intent, extras included, into its data URI makes each widget's service
            // intent distinct, so the system does not reuse one list factory for widgets with
            // different ids.
            svcIntent2.SetData(Android.Net.Uri.Parse(svcIntent2.ToUri(IntentUriType.Scheme)));

            remoteView.SetRemoteAdapter(Resource.Id.widget_list_transparent_list, svcIntent2);


            // Without stored settings for this id, the frame keeps the layout's own colours and
            // title.
            if ((settingsWidget != null))
            {

                Android.Graphics.Color backgroundColor = context.Resources.GetColor(Resource.Color.WidgetColorTransparentListBackground, null);
                Android.Graphics.Color fabColor = context.Resources.GetColor(Resource.Color.WidgetColoraccent_color, null);
                Android.Graphics.Color fontColor = context.Resources.GetColor(Resource.Color.TextDefaultColor, null);

                Android.Graphics.Color colorFuenteMetadata = Android.Graphics.Color.ParseColor("#8E8E8E");

                // Themes 1 and 2 override the defaults; any other theme value keeps them.
                switch (settingsWidget.theme)
                {
                    case 1:
                        backgroundColor = context.Resources.GetColor(Resource.Color.WidgetColorTransparentListBackgroundWhiteTheme, null);
                        fabColor = context.Resources.GetColor(Resource.Color.WidgetColorWhiteTheme_color, null);
                        fontColor = context.Resources.GetColor(Resource.Color.TextBlackColor, null);

                        colorFuenteMetadata = Android.Graphics.Color.ParseColor("#C0C0C0");

                        break;

                    case 2:
                        backgroundColor = context.Resources.GetColor(Resource.Color.WidgetColorTransparentListBackgroundBlackTheme, null);
                        fabColor = context.Resources.GetColor(Resource.Color.WidgetColorBlackTheme_color, null);
                        fontColor = context.Resources.GetColor(Resource.Color.TextGreyColor, null);

                        colorFuenteMetadata = Android.Graphics.Color.ParseColor("#C0C0C0");
                        break;
                }

                //Configurado el tema de la aplicación
                remoteView.SetInt(Resource.Id.widget_list_transparent_layout, "setBackgroundColor", (int)backgroundColor);
                remoteView.SetInt(Resource.Id.widget_list_transparent_fab_background, "setColorFilter", (int)fabColor);
                remoteView.SetTextColor(Resource.Id.widget_list_transparent_title_text, fontColor);
                remoteView.SetTextColor(Resource.Id.widget_list_transparent_emptyView, fontColor);
                // Theme 0 gets a different add icon from every other theme value.
                remoteView.SetImageViewResource(Resource.Id.widget_list_transparent_fab, settingsWidget.theme == 0 ? Resource.Drawable.add_24 : Resource.Drawable.add_outline_24);

                //Configurada la visibilidad de los botones de los filtros
                remoteView.SetViewVisibility(Resource.Id.widget_list_transparent_image, settingsWidget.listElementVisible < App.maxElementsFilter ? ViewStates.Visible : ViewStates.Gone);
                // Exactly one of the two filter buttons shows: the funnel for a fixed filter below
                // App.maxElementsFilter, the provider icon for a provider filter.
                remoteView.SetViewVisibility(Resource.Id.widget_list_transparent_filter_provider, settingsWidget.listElementVisible >= App.maxElementsFilter ? ViewStates.Visible : ViewStates.Gone);

                //Configurada la informacion del footer
                remoteView.SetViewVisibility(Resource.Id.widget_list_transparent_footer_layout, settingsWidget.widgetShowLastUpdate == 1 ? ViewStates.Visible : ViewStates.Gone);

                if (settingsWidget.widgetShowLastUpdate == 1)
                {
                    // Shows the time of this frame rebuild in the current culture's general date
                    // and time pattern.
                    remoteView.SetTextViewText(Resource.Id.widget_list_transparent_lastupdate_text, DateTime.Now.ToString("G"));
                    remoteView.SetTextColor(Resource.Id.widget_list_transparent_lastupdate_text, colorFuenteMetadata);
                }


                if (settingsWidget.listElementVisible < App.maxElementsFilter)
                {
                    switch (settingsWidget.listElementVisible)
                    {
                        case 0:
                            remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, context.Resources.GetString(Resource.String.str_All_deliver));
                            break;

                        case 1:
                            remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, context.Resources.GetString(Resource.String.str_Received_deliver));
                            break;
                        case 2:
                            remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, context.Resources.GetString(Resource.String.str_Estimated_deliver));
                            break;

                        case 3:
                            remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, context.Resources.GetString(Resource.String.str_Today_deliver));
                            break;

                        case 4:
                            remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, context.Resources.GetString(Resource.String.str_Archived_deliver));
                            break;
                    }

                    remoteView.SetImageViewResource(Resource.Id.widget_list_transparent_image, settingsWidget.theme == 0 ? Resource.Drawable.funnel_purple_24 : Resource.Drawable.funnel_24);


                }
                else
                {
                    // Names longer than 15 characters are cut to 15 and followed by three dots, so
                    // a 20-character name shows as 18 characters.
                    remoteView.SetTextViewText(Resource.Id.widget_list_transparent_title_text, settingsWidget.listElementVisibleString.Length > 15 ? settingsWidget.listElementVisibleString.Substring(0, 15) + "..." : settingsWidget.listElementVisibleString);

                    // The provider icon is resolved by name, like the row images.
                    int imagen = context.Resources.GetIdentifier(ClaseTrackersList.GetPathImageSmall(settingsWidget.listElementVisibleFixString), "drawable", context.PackageName);
                    remoteView.SetImageViewResource(Resource.Id.widget_list_transparent_filter_provider, imagen);

                }

                return remoteView;
            }
            else
            {
                return remoteView;
            }
        }

        // base.OnReceive dispatches the standard widget actions, such as APPWIDGET_UPDATE to
        // OnUpdate. Only the custom data-updated action is handled here; it arrives from an
        // UpdateAppWidget overload with either an id array or a single id.
        public override void OnReceive(Context context, Intent intent)
        {
            base.OnReceive(context, intent);
            if (intent.Action.Equals("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED"))
            {
                int[] appWidgetIds = intent.GetIntArrayExtra("appWidgetIds");
                // A missing single id falls back to 0.
                int appWidgetId = intent.GetIntExtra("appWidgetId", 0);

                AppWidgetManager appWidgetManager = AppWidgetManager.GetInstance(context);
                if ((appWidgetIds != null) && (appWidgetIds.Length > 0))
                {
                    for (int i = 0; i < appWidgetIds.Length; i++)
                    {
                        RemoteViews remoteView = UpdateWidgetListView(context, appWidgetIds[i]);
                        appWidgetManager.UpdateAppWidget(appWidgetIds[i], remoteView);
                        // Only this widget's list is told to reload its data.
                        appWidgetManager.NotifyAppWidgetViewDataChanged(appWidgetIds[i], Resource.Id.widget_list_transparent_list);
                    }
                }
                else
                {
                    // Used when no id array came, as with the single-widget UpdateAppWidget
                    // overload.
                    RemoteViews remoteView = UpdateWidgetListView(context, appWidgetId);
                    appWidgetManager.UpdateAppWidget(appWidgetId, remoteView);
                    appWidgetManager.NotifyAppWidgetViewDataChanged(appWidgetId, Resource.Id.widget_list_transparent_list);

                }
            }

        }

        // Runs when the last widget of this provider is removed: it disables the timer object and
        // cancels the wake-up alarm.
        public override void OnDisabled(Context context)
        {
            Android.Util.Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Disabling the widget");
            if (widgetTimer != null)
            {
                Android.Util.Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Stopping timer");
                widgetTimer.Enabled = false;
            }
            else
            {
                Android.Util.Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Timer is null");
            }

            AlarmManager am = (AlarmManager)context.GetSystemService(Context.AlarmService);
            Intent alarmIntent = new Intent(context, typeof(WidgetAlarmReceiver));
            alarmIntent.SetAction("com.telrirex.Packages_Tracker.WIDGET_WAKEUP");
            // NoCreate returns null instead of creating a PendingIntent when no matching one
            // exists, so cancelling is skipped if the alarm was never scheduled.
            PendingIntent alarmPendingIntent = PendingIntent.GetBroadcast(context, 0, alarmIntent, PendingIntentFlags.NoCreate | PendingIntentFlags.Immutable);
            if (alarmPendingIntent != null)
            {
                am.Cancel(alarmPendingIntent);
            }

            base.OnDisabled(context);
        }

        // Refreshes every placed widget. It first drops stored settings for widget ids that no
        // longer exist, then broadcasts the data-updated action with all current ids, which
        // OnReceive turns into frame rebuilds and list reloads.
        public static void UpdateAppWidget(Context context)
        {
            InitAppVars(context);

            Intent updateWidget = new Intent(context, typeof(WidgetListProvider));
            updateWidget.SetAction("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED");

            // Return all running instances for this provider class
            int[] appWidgetIds = AppWidgetManager.GetInstance(context).GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(WidgetListProvider))));

            //Elimina los settings que no referencian a ningun widget
            WidgetSettingsParser.CleanSettingsListProvider(appWidgetIds);

            //Actualiza todos los metodos
            updateWidget.PutExtra("appWidgetIds", appWidgetIds);

            // The intent names this class, so only this provider receives it.
            context.SendBroadcast(updateWidget);
        }

        // Refreshes one widget only; unlike the overload above it does no settings cleanup, and
        // app state is still initialized when OnReceive rebuilds the frame through
        // UpdateWidgetListView.
        public static void UpdateAppWidget(Context context, int appWidgetId)
        {
            Intent updateWidget = new Intent(context, typeof(WidgetListProvider));
            updateWidget.SetAction("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED");

            updateWidget.PutExtra("appWidgetId", appWidgetId);

            context.SendBroadcast(updateWidget);
        }

        // Paints the small circle drawable with the provider's foreground colour as fill and its
        // background colour as a 12-pixel border, then renders it to a bitmap. The type check is
        // exact, so a drawable that is not exactly a GradientDrawable leaves shapeDrawable null
        // and the result null.
        private Bitmap ChangeProviderColor(Context context, WidgetSettingsListProvider settings)
        {
            Android.Graphics.Color backgroundColor = Converters.GetColorFromString(ClaseTrackersList.GetColorBackground(settings.listElementVisibleFixString));
            Android.Graphics.Color foregroundColor = Converters.GetColorFromString(ClaseTrackersList.GetColorForeground(settings.listElementVisibleFixString));

            var drawable = ContextCompat.GetDrawable(context, Resource.Drawable.circle_16);
            Android.Graphics.Drawables.GradientDrawable shapeDrawable = null;

            if (drawable.GetType() == typeof(Android.Graphics.Drawables.GradientDrawable))
            {
                shapeDrawable = (Android.Graphics.Drawables.GradientDrawable)drawable;
                shapeDrawable.SetColor((int)foregroundColor);
                shapeDrawable.SetStroke(12, backgroundColor);
            }

            return DrawableToBitmap(context, shapeDrawable);
        }

        private Bitmap DrawableToBitmap(Context context, Android.Graphics.Drawables.GradientDrawable drawable)
        {
            Bitmap bitmap = null;

            if (drawable != null)
            {
                // 20 dp converted to pixels for the screen density gives a square bitmap; the
                // drawable is stretched to fill it.
                bitmap = Bitmap.CreateBitmap(Converters.GetPixelsFromDps(context, 20), Converters.GetPixelsFromDps(context, 20), Bitmap.Config.Argb8888);
                Canvas canvas = new Canvas(bitmap);

                drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                drawable.Draw(canvas);
            }

            return bitmap;
        }

        // Prepares the static state the widget code reads: settings and culture are created only
        // when missing, while InitFBCrash and ClaseDB.InitializeDB run on every call.
        public static void InitAppVars(Context context)
        {
            App.InitFBCrash(context);

            if (App.settings == null)
            {
                App.settings = new Settings(context);
            }

            if (string.IsNullOrEmpty(App.currentCulture))
            {
                App.currentCulture = Helpers.GetCurrentCulture(context);
            }

            ClaseDB.InitializeDB();
        }

        // Tells every list widget to reload its rows, then broadcasts a full refresh, which
        // rebuilds each frame and notifies each list again.
        public static void UpdateWidgets(Context context)
        {
            AppWidgetManager appWidgetManager = AppWidgetManager.GetInstance(context);
            int[] ids = appWidgetManager.GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(WidgetListProvider))));
            appWidgetManager.NotifyAppWidgetViewDataChanged(ids, Resource.Id.widget_list_transparent_list);

            UpdateAppWidget(context);
        }
    }
}
