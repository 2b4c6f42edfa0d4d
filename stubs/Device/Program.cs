// Stand-in for the Android device: starts the app as Android does (the activity marked
// [Activity(MainLauncher = true)]), runs the UI thread's loop, prints the screen as text (views with
// their ids and texts, the open dialog, toasts, notifications, widgets) and delivers typed input, one
// command a line:
//   click ID | type ID TEXT | item LIST-ID POS | hold LIST-ID POS (long press) | swipe LIST-ID POS left|right | menu ID
//   button positive|negative|neutral | back | clipboard TEXT (\n for a new line) | refresh ID | screen | quit
//   widget list|package (places a widget of the provider whose name holds the word) | tapwidget ID ROW|VIEW-ID
// IDs are resource names (btnAdd). It adds nothing the app does not do.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.StandIn;
using Device = Android.StandIn.Device;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace DeviceHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Device.MainLoop.Attach();
            Assembly app = Assembly.Load("Packages_Tracker");
            Type launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (launcher == null)
            {
                Console.WriteLine("No launcher activity found: no activity of the app is marked [Activity(MainLauncher = true)].");
                return 1;
            }

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Run(() => Device.Launch(launcher));
            Device.MainLoop.RunPending(5000);
            Console.Write(Screen.Print());

            while (true)
            {
                Device.MainLoop.RunPending(100);
                if (!lines.TryTake(out string line, 100))
                {
                    if (lines.IsCompleted) return 0;
                    continue;
                }
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") return 0;
                Run(() => Commands.Execute(line));
                Device.MainLoop.RunPending(5000);
                Console.Write(Screen.Print());
            }
        }

        private static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
        }
    }

    internal static class Commands
    {
        public static void Execute(string line)
        {
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg(int i) => i < parts.Length ? parts[i] : throw new ArgumentException("usage: " + Usage(parts[0]));
            switch (parts[0])
            {
                case "click":
                    if (!Find(arg(1)).PerformClick()) Console.WriteLine("(nothing answers the tap)");
                    break;
                case "type":
                    if (Find(arg(1)) is not TextView text) throw new ArgumentException(parts[1] + " takes no text");
                    if (text.Enabled) text.Text = parts.Length > 2 ? parts[2] : "";
                    else Console.WriteLine("(the field takes no input)");
                    break;
                case "item":
                case "hold":
                    {
                        int pos = int.Parse(arg(2));
                        View list = Find(arg(1));
                        if (list is RecyclerView rv) rv.TapItem(pos, parts[0] == "hold");
                        else if (list is AutoCompleteTextView choice) { if (!choice.PerformItemClick(pos)) Console.WriteLine("(nothing answers the tap)"); }
                        else throw new ArgumentException(parts[1] + " is not a list");
                        break;
                    }
                case "swipe":
                    {
                        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length != 4) throw new ArgumentException("usage: " + Usage("swipe"));
                        if (Find(p[1]) is not RecyclerView rv) throw new ArgumentException(p[1] + " is not a list");
                        rv.SwipeItem(int.Parse(p[2]), p[3] == "left" ? ItemTouchHelper.Left : p[3] == "right" ? ItemTouchHelper.Right : throw new ArgumentException("left or right"));
                        break;
                    }
                case "menu":
                    Menu(arg(1));
                    break;
                case "button":
                    {
                        var dialog = Device.OpenDialog ?? throw new InvalidOperationException("no dialog is open");
                        var which = arg(1) switch
                        {
                            "positive" => Android.Content.DialogButtonType.Positive,
                            "negative" => Android.Content.DialogButtonType.Negative,
                            "neutral" => Android.Content.DialogButtonType.Neutral,
                            _ => throw new ArgumentException("positive, negative or neutral"),
                        };
                        if (!dialog.PressButton(which)) Console.WriteLine("(the dialog has no " + parts[1] + " button)");
                        break;
                    }
                case "back":
                    Device.Back();
                    break;
                case "refresh":
                    if (Find(arg(1)) is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipe) swipe.PerformRefresh();
                    else throw new ArgumentException(parts[1] + " takes no pull to refresh");
                    break;
                case "widget":
                    {
                        string word = arg(1);
                        Type provider = Assembly.Load("Packages_Tracker").GetTypes().FirstOrDefault(t => typeof(Android.Appwidget.AppWidgetProvider).IsAssignableFrom(t)
                            && t.Name.Contains(word, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("no widget provider named like " + word);
                        Console.WriteLine("(widget " + HomeScreen.PlaceWidget(provider) + " placed)");
                        break;
                    }
                case "tapwidget":
                    {
                        int id = int.Parse(arg(1));
                        string target = arg(2);
                        bool tapped = int.TryParse(target, out int row) ? HomeScreen.TapRow(id, row)
                            : HomeScreen.Tap(id, ResourceTable.GetId("id", target) is int v && v != 0 ? v : throw new ArgumentException("no id named " + target));
                        if (!tapped) Console.WriteLine("(nothing answers the tap)");
                        break;
                    }
                case "clipboard":
                    Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(line.Length > 10 ? line.Substring(10).Replace("\\n", "\n") : "");
                    break;
                case "screen":
                    break;
                default:
                    throw new ArgumentException("commands: click ID, type ID TEXT, item LIST-ID POS, hold LIST-ID POS, swipe LIST-ID POS left|right, menu ID, button positive|negative|neutral, back, clipboard TEXT (\\n for a new line), refresh ID, widget list|package, tapwidget ID ROW|VIEW-ID, screen, quit");
            }
        }

        private static string Usage(string command) => command switch
        {
            "click" => "click ID",
            "type" => "type ID TEXT",
            "item" => "item LIST-ID POS",
            "hold" => "hold LIST-ID POS",
            "swipe" => "swipe LIST-ID POS left|right",
            "menu" => "menu ID",
            "button" => "button positive|negative|neutral",
            "refresh" => "refresh ID",
            "widget" => "widget list|package",
            "tapwidget" => "tapwidget ID ROW|VIEW-ID",
            _ => command,
        };

        /// <summary>The view with that id, in the open dialog first, then on the activity's screen; a hidden view (or one inside a hidden view) is not on the screen.</summary>
        private static View Find(string name)
        {
            int id = ResourceTable.GetId("id", name);
            if (id == 0) throw new ArgumentException("no id named " + name);
            View found = Device.OpenDialog?.ContentView?.FindViewById(id) ?? Device.CurrentActivity?.ContentView?.FindViewById(id);
            for (View v = found; v != null; v = v.Parent as View)
                if (v.Visibility != ViewStates.Visible) found = null;
            return found ?? throw new ArgumentException(name + " is not on the screen");
        }

        private static void Menu(string name)
        {
            int id = ResourceTable.GetId("id", name);
            if (id == 0) throw new ArgumentException("no id named " + name);
            Activity activity = Device.CurrentActivity ?? throw new InvalidOperationException("no activity");
            IMenuItem item = activity.OptionsMenu?.FindItem(id);
            // An options item goes straight to the activity's OnOptionsItemSelected. On Android, a
            // tap on an options item first calls the item's own click listener, which can consume
            // the tap, and can then start the item's intent; neither happens here.
            if (item != null) { activity.OnOptionsItemSelected(item); return; }
            var bar = Screen.All(activity.ContentView).OfType<Google.Android.Material.BottomNavigation.BottomNavigationView>()
                .FirstOrDefault(b => b.Menu.FindItem(id) != null);
            if (bar != null) { bar.SelectItem(id); return; }
            throw new ArgumentException(name + " is in no menu on the screen");
        }
    }

    internal static class Screen
    {
        public static System.Collections.Generic.IEnumerable<View> All(View root)
        {
            if (root == null) yield break;
            yield return root;
            if (root is ViewGroup g)
                foreach (View child in g.Children)
                    foreach (View v in All(child)) yield return v;
        }

        public static string Print()
        {
            var sb = new StringBuilder();
            Activity activity = Device.CurrentActivity;
            sb.AppendLine("== " + (activity == null ? "(no activity)" : activity.GetType().Name));
            if (activity != null)
            {
                View(sb, activity.ContentView, 1);
                if (activity.OptionsMenu != null && activity.OptionsMenu.Size() > 0)
                    sb.AppendLine("  menu: " + string.Join(", ", Enumerable.Range(0, activity.OptionsMenu.Size())
                        .Select(i => activity.OptionsMenu.GetItem(i)).Where(i => i.IsVisible).Select(i => Name(i.ItemId) + " \"" + i.TitleFormatted + "\"")));
            }
            Dialog dialog = Device.OpenDialog;
            if (dialog != null)
            {
                sb.AppendLine("== dialog" + (dialog.TitleText != null ? ": " + dialog.TitleText : ""));
                if (dialog.MessageText != null) sb.AppendLine("  " + dialog.MessageText);
                View(sb, dialog.ContentView, 1);
                foreach (string b in dialog.ButtonTexts) sb.AppendLine("  [" + b + "]");
            }
            foreach (string toast in Device.Toasts) sb.AppendLine("== toast: " + toast);
            // Each toast is listed on one screen print only and is then dropped, unlike an Android
            // toast, which stays on screen for its short or long duration whatever input comes in
            // meanwhile.
            Device.Toasts.Clear();
            foreach (var n in Device.Notifications) sb.AppendLine("== notification " + n.Key + ": " + n.Value);
            foreach (var w in Device.Widgets)
            {
                sb.AppendLine("== widget " + w.Key + " (" + Name(w.Value.LayoutId) + ")");
                Texts(sb, w.Value, "  ");
                var rows = HomeScreen.Rows(w.Key);
                for (int i = 0; i < rows.Count; i++)
                {
                    sb.AppendLine("  #" + i);
                    if (rows[i] != null) Texts(sb, rows[i], "    ");
                }
            }
            return sb.ToString();
        }

        private static void Texts(StringBuilder sb, RemoteViews views, string indent)
        {
            foreach (var v in views.Values)
            {
                if (v.Value.TryGetValue("visibility", out object vis) && (ViewStates)vis == ViewStates.Gone) continue;
                if (v.Value.TryGetValue("text", out object t)) sb.AppendLine(indent + Name(v.Key) + ": " + t);
            }
        }

        private static string Name(int id) => ResourceTable.GetName(id).Name ?? (id > 0 ? "0x" + id.ToString("x") : null);

        private static void View(StringBuilder sb, View v, int depth)
        {
            if (v == null || v.Visibility == ViewStates.Gone) return;
            string name = v.Id > 0 ? Name(v.Id) : null;
            string line = Describe(v);
            bool shown = name != null || line != null;
            if (shown)
                sb.Append(new string(' ', depth * 2)).Append(name != null ? "[" + name + "] " : "").Append(v.GetType().Name)
                  .Append(line ?? "").Append(v.Enabled ? "" : " (disabled)").Append(v.Visibility == ViewStates.Invisible ? " (invisible)" : "")
                  .Append(v is TextView { Typeface.Style: Android.Graphics.TypefaceStyle.Bold } ? " (bold)" : "").AppendLine();
            int childDepth = shown ? depth + 1 : depth;
            if (v is RecyclerView rv)
            {
                for (int i = 0; i < rv.Holders.Count; i++)
                {
                    sb.Append(new string(' ', childDepth * 2)).AppendLine("#" + i);
                    View(sb, rv.Holders[i].ItemView, childDepth + 1);
                }
            }
            else if (v is ViewGroup g)
                foreach (View child in g.Children) View(sb, child, childDepth);
        }

        /// <summary>The map's markers, lines and camera as text.</summary>
        private static string Map(Android.Gms.Maps.GoogleMap map)
        {
            string P(Android.Gms.Maps.Model.LatLng p) => "(" + p.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + p.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
            var sb = new StringBuilder();
            foreach (var m in map.Markers) sb.Append(" marker \"" + m.Title + "\" " + P(m.Position) + ";");
            foreach (var l in map.Polylines) sb.Append(" line " + string.Join(" - ", l.Points.Select(P)) + ";");
            if (map.Camera != null) sb.Append(" camera " + P(map.Camera.Target) + " zoom " + map.Camera.Zoom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return sb.Length == 0 ? null : sb.ToString();
        }

        private static string Describe(View v) => v switch
        {
            CompoundButton c => " " + (c.Checked ? "[x]" : "[ ]") + (string.IsNullOrEmpty(c.Text) ? "" : " \"" + c.Text + "\""),
            TextView t => !string.IsNullOrEmpty(t.Text) ? " \"" + t.Text.Replace("\n", "\\n") + "\""
                : string.IsNullOrEmpty(t.Hint) ? null : " hint \"" + t.Hint + "\"",
            Android.Webkit.WebView w => w.Url == null ? null : " " + w.Url,
            Android.Gms.Maps.MapView m => m.Map == null ? null : Map(m.Map),
            _ => null,
        };
    }
}
