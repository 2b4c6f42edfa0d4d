/*
 * Handles the repeating wake-up alarm that WidgetListProvider schedules, and asks it to refresh
 * every list widget only while widgetTimer is still null, that is, before any refresh has started
 * in this process.
 */
using Android.App;
using Android.Content;

namespace Packages_Tracker
{
    [global::Android.Content.BroadcastReceiver(Exported = false)]
    [global::Android.App.IntentFilter(new string[] { "com.telrirex.Packages_Tracker.WIDGET_WAKEUP" })]
    public class WidgetAlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals("com.telrirex.Packages_Tracker.WIDGET_WAKEUP"))
            {
                if (WidgetListProvider.widgetTimer == null)
                    WidgetListProvider.UpdateAppWidget(context);
            }
        }
    }
}
