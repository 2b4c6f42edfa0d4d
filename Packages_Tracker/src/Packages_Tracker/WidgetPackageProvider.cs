/*
 * Home-screen widget that shows the current state of one tracked package per widget id. Each id
 * has a settings record (theme, package id, show-refresh-time flag) read through
 * WidgetSettingsParser. UpdateWidgetPackageView then loads the deliveries, picks that package and
 * fills a RemoteViews. Refreshes go through a broadcast: the static UpdateAppWidget overloads send
 * WIDGET_DATA_UPDATED back to this provider, and OnReceive rebuilds the views for the ids in its
 * extras. OnUpdate also arms a repeating two-minute alarm to WidgetPackageAlarmReceiver, which
 * OnDisabled cancels; that receiver reads the static widgetTimer and refreshes only while it is
 * null.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Java.Lang;
using System.Timers;
using Android.OS;
using Android.Util;

using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// Not exported. Besides the standard update action it listens for its own WIDGET_DATA_UPDATED
    /// broadcast, and its provider metadata comes from the appwidgetpackageprovider XML resource.
    /// </summary>
    [BroadcastReceiver(Name = "com.telrirex.Packages_Tracker.WidgetPackageProvider",
        Enabled = true, Label = "@string/WidgetPackageLabel", Exported = false)]
    [IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_UPDATE", "com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/appwidgetpackageprovider")]
    public class WidgetPackageProvider : AppWidgetProvider
    {
        // Created in the first OnUpdate of the process and never started here; OnUpdate and
        // WidgetPackageAlarmReceiver test it for null. Being static, it returns to null only when
        // the process is recreated.
        public static System.Timers.Timer widgetTimer;
        // Delivery for the widget currently being built; SetDeliver overwrites it right before
        // each use.
        private ClaseDeliverTracker deliver;

        // Framework entry for APPWIDGET_UPDATE with the ids that need refreshing.
        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            // There may be multiple widgets active, so update all of them
            int N = appWidgetIds.Length;         // Loop

            for (int i = 0; i < N; i++)
            {
                // Views are built and pushed one id at a time; an id without a settings record, or
                // whose package isn't found, gets the bare layout.
                RemoteViews views = UpdateWidgetPackageView(context, appWidgetIds[i]);
                appWidgetManager.UpdateAppWidget(appWidgetIds[i], views);
            }

            // On the first OnUpdate of the process, also queues a WIDGET_DATA_UPDATED broadcast
            // for every widget of this provider, which first prunes settings of removed widgets.
            if (widgetTimer == null)
            {
                widgetTimer = new System.Timers.Timer();
                UpdateAppWidget(context);
            }

            // Create the pending intent to send the wake-up event to the AlarmReceiver
            AlarmManager alarm = (AlarmManager)context.GetSystemService(Context.AlarmService);

            Intent intentWakeUp = new Intent(context, typeof(WidgetPackageAlarmReceiver));
            intentWakeUp.SetAction("com.telrirex.Packages_Tracker.WIDGET_WAKEUP");

            // Request code 0 with CancelCurrent replaces the earlier pending intent, so repeated
            // OnUpdate calls don't stack alarms; OnDisabled rebuilds the same intent to cancel it.
            PendingIntent pendingWakeUp = PendingIntent.GetBroadcast(context, 0, intentWakeUp, PendingIntentFlags.CancelCurrent | PendingIntentFlags.Immutable);

            // ELAPSED_REALTIME = It will occur every 2 minutes -> 120,000 milliseconds
            alarm.SetRepeating(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime(), 120000, pendingWakeUp);

            base.OnUpdate(context, appWidgetManager, appWidgetIds);
        }

        // Builds the views for one widget id. It returns the plain layout when the id has no
        // settings record or its package isn't found. Otherwise it applies the theme colours and
        // the package's current state.
        private RemoteViews UpdateWidgetPackageView(Context context, int appWidgetId)
        {
            App.InitFBCrash(context);

            // App.settings must exist before WidgetSettingsParser reads the widget records from
            // it.
            InitAppVars(context);

            WidgetSettingsPackageProvider wsp = WidgetSettingsParser.GetWidgetPackageProviderSettings(appWidgetId);
            RemoteViews views = new RemoteViews(context.PackageName, Resource.Layout.widget_package_provider_layout);
  
            if (wsp == null)
            {
                return views;
            }

            // Reloads the full delivery list from storage on every build, so once per widget id in
            // a refresh loop.
            SetDeliver(wsp.packageID);

            if (deliver == null)
            {
                return views;
            }

            ClaseEstado estado = deliver.GetClaseEstadoActual();

            // These defaults are the dark theme, used for theme 0 and any value other than 1 or 2.
            Color colorBackground = context.Resources.GetColor(Resource.Color.widgetBackground_darkmode_noalpha);
            Color colorPrimary = context.Resources.GetColor(Resource.Color.primaryColor);
            Color colorText = context.Resources.GetColor(Resource.Color.textWidget_darkmode_primary);
            Color colorSubText = Color.ParseColor("#8E8E8E");

            switch (wsp.theme)
            {
                // Theme 1: light background with the blue primary colour.
                case 1:
                    colorBackground = context.Resources.GetColor(Resource.Color.widgetBackground_lightmode_noalpha);
                    colorPrimary = context.Resources.GetColor(Resource.Color.primaryColor_blue);
                    colorText = context.Resources.GetColor(Resource.Color.textWidget_lightmode_primary);
                    colorSubText = Color.ParseColor("#C0C0C0");
                    break;

                // Theme 2: transparent dark background with the green primary colour.
                case 2:
                    colorBackground = context.Resources.GetColor(Resource.Color.widgetBackgroundTransparent_darkmode_noalpha);
                    colorPrimary = context.Resources.GetColor(Resource.Color.primaryColor_green);
                    colorText = context.Resources.GetColor(Resource.Color.textWidgetTransparent_darkmode_primary);
                    colorSubText = Color.ParseColor("#C0C0C0");
                    break;
            }

            // RemoteViews calls setBackgroundColor by name on the card view in the launcher
            // process.
            views.SetInt(Resource.Id.widget_card_layout, "setBackgroundColor", colorBackground);

            views.SetViewVisibility(Resource.Id.IBPackageWidget, ViewStates.Visible);
            // The state's small image wins and the delivery's image is the fallback. GetIdentifier
            // returns 0 for a drawable name that doesn't exist.
            int resIDImage = context.Resources.GetIdentifier(estado.pathImageSmall == null ? deliver.pathImageSmall : estado.pathImageSmall, "drawable", context.PackageName);
            views.SetImageViewResource(Resource.Id.IBPackageWidget, resIDImage);

            views.SetViewVisibility(Resource.Id.textViewPackageVerificationCodeWidget, ViewStates.Visible);
            views.SetTextColor(Resource.Id.textViewPackageNameWidget, colorText);
            views.SetTextColor(Resource.Id.textViewPackageVerificationCodeWidget, colorSubText);
            // Name and tracking number are cut to 15 characters plus "...": a 20-character name
            // shows its first 15 then "...", while one of exactly 15 stays whole.
            views.SetTextViewText(Resource.Id.textViewPackageNameWidget, deliver.nombre.Length > 15 ? deliver.nombre.Substring(0, 15) + "..." : deliver.nombre);
            views.SetTextViewText(Resource.Id.textViewPackageVerificationCodeWidget, deliver.numSeguimiento.Length > 15 ? deliver.numSeguimiento.Substring(0, 15) + "..." : deliver.numSeguimiento);

            views.SetTextColor(Resource.Id.textViewPackageLastUpdateWidget, colorSubText);
            views.SetTextViewText(Resource.Id.textViewPackageLastUpdateWidget, deliver.timeLastTimeEstadoActualString);

            views.SetTextColor(Resource.Id.textViewPackageState, colorText);
            views.SetTextViewText(Resource.Id.textViewPackageState, deliver.estadoActual);

            // Visibility values come precomputed on the state object, so the widget only copies
            // them.
            views.SetViewVisibility(Resource.Id.textViewPackageEstimatedDate, estado.visObservacion);
            views.SetTextColor(Resource.Id.textViewPackageEstimatedDate, colorSubText);
            views.SetTextViewText(Resource.Id.textViewPackageEstimatedDate, estado.observacion);

            // Visible => Lugar not NULL
            views.SetViewVisibility(Resource.Id.linearLayoutPackageLocation, estado.visLugar);
            views.SetTextColor(Resource.Id.textViewPackageLocation, colorSubText);
            views.SetTextViewText(Resource.Id.textViewPackageLocation, estado.lugar);

            // Visible => Lugar not NULL and Envio and LugarTo
            views.SetViewVisibility(Resource.Id.linearLayoutPackageLocationTo, estado.visLugarTo);
            views.SetTextColor(Resource.Id.textViewPackageLocationTo, colorSubText);
            views.SetTextViewText(Resource.Id.textViewPackageLocationTo, estado.lugarTo);

            views.SetViewVisibility(Resource.Id.IBPackageWidgetError, deliver.showError);
            views.SetViewVisibility(Resource.Id.IBPackageWidgetArchived, deliver.isArchived ? ViewStates.Visible : ViewStates.Gone);
            views.SetViewVisibility(Resource.Id.IBPackageWidgetLost, deliver.isLost ? ViewStates.Visible : ViewStates.Gone);
            views.SetViewVisibility(Resource.Id.IBPackageWidgetCompleted, deliver.showCompleted);

            // Update last refresh datetime label
            views.SetViewVisibility(Resource.Id.layoutPackageRefreshTime, wsp.widgetShowLastUpdate == 1 ? ViewStates.Visible : ViewStates.Gone);

            if (wsp.widgetShowLastUpdate == 1)
            {
                // Local time in the current culture's general "G" pattern (short date plus long
                // time).
                views.SetTextViewText(Resource.Id.textViewPackageRefreshTime, System.DateTime.Now.ToString("G"));
                views.SetTextColor(Resource.Id.textViewPackageRefreshTime, colorSubText);
            }
  
            // Set the theme color for the logo
            views.SetInt(Resource.Id.IBLogoPackageWidget, "setColorFilter", colorPrimary);
  
            return views;
        }

        // base.OnReceive first routes standard widget actions such as APPWIDGET_UPDATE to
        // OnUpdate; the branch below handles the provider's own refresh broadcast.
        public override void OnReceive(Context context, Intent intent)
        {
            base.OnReceive(context, intent);

            // Is event for us?
            if (intent.Action.Equals("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED"))
            {
                // The all-widgets UpdateAppWidget sends an id array; the single-id overload sends
                // only appWidgetId.
                int[] appWidgetIds = intent.GetIntArrayExtra("appWidgetIds");
                int appWidgetId = intent.GetIntExtra("appWidgetId", 0);

                AppWidgetManager appWidgetManager = AppWidgetManager.GetInstance(context);

                if (appWidgetIds != null && appWidgetIds.Length > 0)
                {
                    for (int i = 0; i < appWidgetIds.Length; i++)
                    {
                        RemoteViews views = UpdateWidgetPackageView(context, appWidgetIds[i]);
                        appWidgetManager.UpdateAppWidget(appWidgetIds[i], views);
                    }
                }
                else
                {
                    // Without an id array, falls back to the single id, which is 0 when that extra
                    // is absent too.
                    RemoteViews views = UpdateWidgetPackageView(context, appWidgetId);
                    appWidgetManager.UpdateAppWidget(appWidgetId, views);
                }  
            }

        }

        // Runs when the last instance of this widget is removed: disables the timer and cancels
        // the wake-up alarm.
        public override void OnDisabled(Context context)
        {
            Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Disabling the widget");

            if (widgetTimer != null)
            {
                Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Stopping timer");
                widgetTimer.Enabled = false;
            }
            else
            {
                Log.Debug("com.telrirex.Packages_Tracker.WIDGET", "Timer is null");
            }

            AlarmManager alarm = (AlarmManager)context.GetSystemService(Context.AlarmService);
            Intent intentWakeUp = new Intent(context, typeof(WidgetPackageAlarmReceiver));
            intentWakeUp.SetAction("com.telrirex.Packages_Tracker.WIDGET_WAKEUP");
            // NoCreate returns the existing pending intent or null, so nothing is created just to
            // cancel it. Matching needs the same class, action and request code 0 as in OnUpdate.
            PendingIntent pendingWakeUp = PendingIntent.GetBroadcast(context, 0, intentWakeUp, PendingIntentFlags.NoCreate | PendingIntentFlags.Immutable);
            if (pendingWakeUp != null)
            {
                alarm.Cancel(pendingWakeUp);
            }

            base.OnDisabled(context);
        }


        // Refreshes all widgets of this provider asynchronously. It prunes settings for removed
        // ids, then broadcasts WIDGET_DATA_UPDATED with every current id for OnReceive to rebuild.
        public static void UpdateAppWidget(Context context)
        {

            // CleanSettingsPackageProvider below reads App.settings, so it must exist first.
            InitAppVars(context);

            // Perform this loop procedure for each App Widget that belongs to this provider
            Intent widgetUpdateIntent = new Intent(context, typeof(WidgetPackageProvider));
            widgetUpdateIntent.SetAction("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED");

            int[] ids = AppWidgetManager.GetInstance(context).GetAppWidgetIds(
                new ComponentName(context, Class.FromType(typeof(WidgetPackageProvider))));

            // Keeps only records of ids still placed, e.g. ids [5, 9] with records for 5, 7 and 9
            // leave 5 and 9.
            WidgetSettingsParser.CleanSettingsPackageProvider(ids);

            // Read back in OnReceive under the same "appWidgetIds" key.
            widgetUpdateIntent.PutExtra("appWidgetIds", ids);

            context.SendBroadcast(widgetUpdateIntent);

        }

        // Refreshes one widget by id; unlike the other overload it doesn't prune settings.
        public static void UpdateAppWidget(Context context, int appWidgetId)
        {
            Intent widgetUpdateIntent = new Intent(context, typeof(WidgetPackageProvider));
            widgetUpdateIntent.SetAction("com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED");

            widgetUpdateIntent.PutExtra("appWidgetId", appWidgetId);

            context.SendBroadcast(widgetUpdateIntent);
        }

        // Creates the shared App.settings and App.currentCulture only when missing, so repeated
        // calls keep the existing values.
        public static void InitAppVars(Context context)
        {
            if (App.settings == null)
            {
                App.settings = new Settings(context);
            }

            if (string.IsNullOrEmpty(App.currentCulture))
            {
                // Set current culture info
                App.currentCulture = Helpers.GetCurrentCulture(context);
            }
        }

        // Same as the all-widgets UpdateAppWidget.
        public static void UpdateWidgets(Context context)
        {
            UpdateAppWidget(context);
        }


        // Loads every delivery through IO.LoadDataDelivers on each call and stores the item found
        // for id, which may be null, in deliver.
        private void SetDeliver(string id)
        {
            FilteredClaseDeliverCollection filteredClaseDeliverCollection = new FilteredClaseDeliverCollection();
            filteredClaseDeliverCollection.Init(IO.LoadDataDelivers(), false, false);

            deliver = filteredClaseDeliverCollection.GetItem(id);
        }
    }
}
