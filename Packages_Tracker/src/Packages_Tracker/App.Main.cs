using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Classes;
using Plugin.InAppBilling;

namespace Packages_Tracker
{
    /// <summary>
    /// The app's state shared by the main list, the detail, the settings and the widgets.
    /// </summary>
    public static partial class App
    {
        /// <summary>Areas of the in-memory log.</summary>
        public enum errorSB { General, Sync, Backup, Amazon, eBay }

        public enum errorType { INFO, ERROR }

        /// <summary>The log of each area, kept in memory while the app runs.</summary>
        public static readonly Dictionary<errorSB, StringBuilder> errorLogs = new Dictionary<errorSB, StringBuilder>();

        /// <summary>Where the last failing step was (a short code, then the exception text).</summary>
        public static string errorResult = "";

        /// <summary>The packages on the main list.</summary>
        public static FilteredClaseDeliverCollection deliverCollection;

        /// <summary>The package open in the detail.</summary>
        public static ClaseDeliverTracker deliver;

        /// <summary>The adapter a recreated main list takes over.</summary>
        public static MainListRecyclerAdapter mainListRecyclerAdapter;

        /// <summary>Ticks every 30 s for the periodic sync.</summary>
        public static System.Timers.Timer periodicTimer;

        /// <summary>Package ids the app was started for (notification, widget) and the shortcut used.</summary>
        public static string idIntent, widgetIDIntent, shortcutIntent;

        /// <summary>The detail or settings was open in the tablet's right pane before a recreation.</summary>
        public static bool fromTablet, fromTabletSettings;

        /// <summary>Set by the settings so the main list is rebuilt or the activity recreated on return.</summary>
        public static bool refreshMainList, themeChanged;

        public static int settingSelectedId = -1;
        public static int packageDetailSelectedTab = -1;

        /// <summary>List filters below this value are state filters; from it on, a carrier filter.</summary>
        public const int maxElementsFilter = 5;

        /// <summary>The store's products.</summary>
        public const string storeAds = "packages_tracker_noads";
        public const string storePro = "packages_tracker_pro";
        public const string storeCoffee = "packages_tracker_coffee";

        /// <summary>Adds a line to the area's log; with toAndroidLog it goes to the Android log too.</summary>
        public static void AddToLog(errorSB area, errorType type, string text, bool addTime, bool toAndroidLog)
        {
            string line = (addTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " : "") + type + ": " + text;
            lock (errorLogs)
            {
                if (!errorLogs.TryGetValue(area, out StringBuilder sb))
                    errorLogs[area] = sb = new StringBuilder();
                sb.AppendLine(line);
            }
            if (toAndroidLog)
                Android.Util.Log.Debug(area.ToString(), type + ": " + text);
        }

        /// <summary>Crash reports are sent only when the user allowed them.</summary>
        public static void InitFBCrash(Context context)
        {
            Firebase.Crashlytics.FirebaseCrashlytics.Instance.SetCrashlyticsCollectionEnabled(settings.appReportEnabled);
        }

        /// <summary>The id of this install, made once and kept in the settings.</summary>
        public static string GetId()
        {
            if (string.IsNullOrEmpty(settings.uniqueID))
                settings.uniqueID = Guid.NewGuid().ToString();
            return settings.uniqueID;
        }

        public static string GetVersionNumber(Context context) =>
            context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;

        /// <summary>A screen at least 600 dp wide at its narrowest.</summary>
        public static bool IsTablet(Context context, Android.App.Activity activity = null) =>
            ((Context)activity ?? context).Resources.Configuration.SmallestScreenWidthDp >= 600;

        public static bool IsDeviceSurfaceDuo(Context context) =>
            context.PackageManager.HasSystemFeature("com.microsoft.device.display.displaymask");

        /// <summary>
        /// The no-ads and pro flags follow what the store reports as bought; a failed check leaves
        /// them as they were.
        /// </summary>
        public static async void CheckStorePurchases(Context context)
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                if (!await billing.ConnectAsync())
                    return;
                var purchases = (await billing.GetPurchasesAsync(ItemType.InAppPurchase)).ToList();
                settings.isLocalEnabled = purchases.Any(p => p.ProductId == storeAds && p.State == PurchaseState.Purchased);
                settings.isLocalProEnabled = purchases.Any(p => p.ProductId == storePro && p.State == PurchaseState.Purchased);
            }
            catch (Exception ex)
            {
                AddToLog(errorSB.General, errorType.ERROR, "App.CheckStorePurchases: " + ex, true, true);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>The icon of a swipe action (0 delete, 1 update, 2 mark delivered).</summary>
        public static int GetResourceSwipeIconColored(int option) => option switch
        {
            0 => Resource.Drawable.swipe_delete_24,
            1 => Resource.Drawable.swipe_update_24,
            _ => Resource.Drawable.swipe_delivered_24,
        };

        /// <summary>The background colour of a swipe action (0 delete, 1 update, 2 mark delivered).</summary>
        public static string GetColorSwipeBackgroundEnabled(int option) => option switch
        {
            0 => "#D32F2F",
            1 => "#1976D2",
            _ => "#388E3C",
        };
    }
}
