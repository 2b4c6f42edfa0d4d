// Stand-in for the launcher's home screen that hosts the app's widgets (no Android type): it places a
// widget as the launcher does (a new id, then the provider's configuration activity named by
// android:configure in its appwidget-provider xml; a configuration that does not end with Ok takes the
// widget off), fills a widget's collection view from the RemoteViewsService its adapter intent names,
// and taps a widget's view or collection row (its pending intent, filled in by the row's fill-in
// intent). The device program and tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Widget;

namespace Android.StandIn
{
    public static class HomeScreen
    {
        /// <summary>The row factory of each widget's collection view, with the adapter intent it was made for.</summary>
        private static readonly Dictionary<int, (string Uri, RemoteViewsService.IRemoteViewsFactory Factory)> factories = new();

        /// <summary>Places a widget of the provider; returns its id.</summary>
        public static int PlaceWidget(Type provider)
        {
            int id = AppWidgetManager.Placed.Keys.DefaultIfEmpty(0).Max() + 1;
            AppWidgetManager.Placed[id] = provider.FullName;
            Type configure = ConfigureActivity(provider);
            if (configure == null)
            {
                var update = new Intent(Application.Context, provider).SetAction(AppWidgetManager.ActionAppwidgetUpdate);
                update.PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { id });
                Application.Context.SendBroadcast(update);
                return id;
            }
            var intent = new Intent(Application.Context, configure).SetAction("android.appwidget.action.APPWIDGET_CONFIGURE");
            intent.PutExtra(AppWidgetManager.ExtraAppwidgetId, id);
            Activity activity = Activity.Start(null, intent, -1);
            if (activity != null) activity.Finished = result => { if (result != Result.Ok) Remove(id); };
            return id;
        }

        private static void Remove(int id)
        {
            AppWidgetManager.Placed.Remove(id);
            Device.Widgets.Remove(id);
            factories.Remove(id);
        }

        /// <summary>The activity whose [Activity(Name)] the provider's xml names as android:configure.</summary>
        private static Type ConfigureActivity(Type provider)
        {
            string xml = provider.GetCustomAttributes<MetaDataAttribute>().FirstOrDefault(m => m.Name == "android.appwidget.provider")?.Resource;
            if (xml == null) return null;
            string name = (string)ResourceTable.LoadXml("xml", ResourceTable.Reference(xml)).Root.Attribute(ResourceTable.AndroidNs + "configure");
            if (name == null) return null;
            return provider.Assembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.Name == name);
        }

        /// <summary>The rows of the widget's collection view, made by its adapter's factory (none without one).</summary>
        public static List<RemoteViews> Rows(int widgetId)
        {
            var factory = Factory(widgetId);
            if (factory == null) return new List<RemoteViews>();
            return Enumerable.Range(0, factory.Count).Select(factory.GetViewAt).ToList();
        }

        /// <summary>notifyAppWidgetViewDataChanged: the factories reload their data.</summary>
        internal static void DataChanged(IEnumerable<int> widgetIds)
        {
            foreach (int id in widgetIds)
                if (factories.TryGetValue(id, out var f)) f.Factory.OnDataSetChanged();
        }

        private static RemoteViewsService.IRemoteViewsFactory Factory(int widgetId)
        {
            if (!Device.Widgets.TryGetValue(widgetId, out RemoteViews views)) return null;
            Intent adapter = views.Values.Values.Select(p => p.TryGetValue("adapter", out object a) ? a as Intent : null).FirstOrDefault(a => a != null);
            if (adapter?.Type == null) return null;
            string uri = adapter.ToUri(IntentUriType.Scheme);
            if (factories.TryGetValue(widgetId, out var f) && f.Uri == uri) return f.Factory;
            var service = (RemoteViewsService)Activator.CreateInstance(adapter.Type);
            var factory = service.OnGetViewFactory(adapter);
            factory?.OnCreate();
            factories[widgetId] = (uri, factory);
            return factory;
        }

        /// <summary>Taps a view of the widget; false when it has no pending intent.</summary>
        public static bool Tap(int widgetId, int viewId)
        {
            if (!Device.Widgets.TryGetValue(widgetId, out RemoteViews views)) throw new ArgumentException("no widget " + widgetId);
            if (!views.Values.TryGetValue(viewId, out var props) || !props.TryGetValue("click", out object click)) return false;
            ((PendingIntent)click).Send();
            return true;
        }

        /// <summary>Taps a row of the widget's collection view: the view's template filled in by the row's fill-in intent.</summary>
        public static bool TapRow(int widgetId, int row)
        {
            List<RemoteViews> rows = Rows(widgetId);
            if (row < 0 || row >= rows.Count) throw new ArgumentException("no row " + row);
            Intent fillIn = rows[row]?.Values.Values.Select(p => p.TryGetValue("fillIn", out object i) ? i as Intent : null).FirstOrDefault(i => i != null);
            PendingIntent template = Device.Widgets[widgetId].Values.Values
                .Select(p => p.TryGetValue("template", out object t) ? t as PendingIntent : null).FirstOrDefault(t => t != null);
            if (fillIn == null || template == null) return false;
            template.Send(Application.Context, 0, fillIn);
            return true;
        }
    }
}
