/*
 * Receives the repeating WIDGET_WAKEUP alarm scheduled by WidgetPackageProvider and triggers a
 * refresh of all package widgets, but only while the provider's static widgetTimer is null.
 */
using Android.App;
using Android.Content;

namespace Packages_Tracker
{
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { "com.telrirex.Packages_Tracker.WIDGET_WAKEUP" })]
    public class WidgetPackageAlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Is event for us?
            if (intent.Action.Equals("com.telrirex.Packages_Tracker.WIDGET_WAKEUP") && WidgetPackageProvider.widgetTimer == null)
                WidgetPackageProvider.UpdateAppWidget(context);
        }
    }
}
