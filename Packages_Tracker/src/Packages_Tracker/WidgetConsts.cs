/*
 * Shared string identifiers for the widget code, all under the app's package prefix: names for
 * data-updated, wakeup and list-update-service messages, plus a tag for debug logging.
 */
using Android.Print;
using static Android.Print.PrintAttributes;

namespace Packages_Tracker
{
    public static class WidgetConsts
    {
        public const string WIDGET_DATA_UPDATED = "com.telrirex.Packages_Tracker.WIDGET_DATA_UPDATED";
        public const string WIDGET_WAKEUP = "com.telrirex.Packages_Tracker.WIDGET_WAKEUP";
        public const string WIDGET_UPDATE_LIST_SERVICE = "com.telrirex.Packages_Tracker.WIDGET_UPDATE_LIST_SERVICE";
        public const string DebugTag = "com.telrirex.Packages_Tracker.WIDGET";
    }
}
