/*
 * Non-exported receiver that reacts only to the app's own WIDGET_UPDATE_LIST_SERVICE broadcast by
 * calling WidgetListProvider.UpdateAppWidget with the received context.
 */
using Android.App;
using Android.Content;

namespace Packages_Tracker
{
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { "com.telrirex.Packages_Tracker.WIDGET_UPDATE_LIST_SERVICE" })]
    public class WidgetListUpdateReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // Is event for us?
            if (intent.Action.Equals("com.telrirex.Packages_Tracker.WIDGET_UPDATE_LIST_SERVICE"))
                WidgetListProvider.UpdateAppWidget(context);
        }   
    }
}
