/*
 * Android RemoteViewsService, bound under the BIND_REMOTEVIEWS permission, that answers each
 * collection-widget request with a new ListProvider built from the application context and the
 * calling intent.
 */
using Android.Widget;
using Android.App;
using Android.Content;

namespace Packages_Tracker
{
    [Service(Name = "com.telrirex.Packages_Tracker.WidgetListService",
         Permission = "android.permission.BIND_REMOTEVIEWS")]
    public class WidgetListService : RemoteViewsService
    {

        public override IRemoteViewsFactory OnGetViewFactory(Intent intent)
        {
            int widgetID = intent.GetIntExtra("appWidgetId", 0);

            return new ListProvider(this.ApplicationContext, intent);
        }
    }
}
