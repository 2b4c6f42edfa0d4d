// Stand-in for Android.Content (Context members the app calls, Intent, BroadcastReceiver, ClipboardManager,
// IDialogInterface, ComponentName) and Android.OS basics (Bundle, Build, SystemClock, IBinder, Looper,
// Handler). Intents name their target by Type; StartActivity creates it, SendBroadcast runs the
// receivers the intent names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    public partial class Context
    {
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        private Android.Content.Res.Resources.Theme theme;

        public virtual Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        public virtual Android.Content.Res.Resources.Theme Theme =>
            theme ??= new Android.Content.Res.Resources.Theme { StyleId = Android.StandIn.ResourceTable.GetId("style", "AppTheme") };

        public virtual void SetTheme(int resid) => Theme.StyleId = resid;

        public virtual string PackageName => "com.telrirex.Packages_Tracker";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public Android.Content.PM.ApplicationInfo ApplicationInfo { get; } = new Android.Content.PM.ApplicationInfo();

        public virtual Java.IO.File FilesDir => new Java.IO.File(DataDir);

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Any id gives a drawable that holds that id, while Android's GetDrawable throws
        /// Resources.NotFoundException for an id with no drawable.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable(id);

        public virtual void StartActivity(Intent intent) => Android.App.Activity.Start(this as Android.App.Activity, intent, -1);

        public virtual void SendBroadcast(Intent intent) => BroadcastReceiver.Deliver(this, intent);

        public virtual ComponentName StartService(Intent intent)
        {
            if (intent.Type == null || !typeof(Android.App.Service).IsAssignableFrom(intent.Type)) return null;
            // Each call makes a new service and calls only OnStartCommand, with start id 1.
            // Android instead creates a service once, calls OnCreate first, and gives later calls
            // to a running service rising start ids.
            var service = (Android.App.Service)Activator.CreateInstance(intent.Type);
            Android.StandIn.Device.RunOnUi(() => service.OnStartCommand(intent, Android.App.StartCommandFlags.None, 1));
            return new ComponentName(this, intent.Type);
        }

        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            ConnectivityService => new Android.Net.ConnectivityManager(),
            AlarmService => new Android.App.AlarmManager(),
            ClipboardService => ClipboardManager.Instance,
            InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            NotificationService => new Android.App.NotificationManager(),
            _ => null,
        };
    }

    public class ContextWrapper : Context { }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type cls) { ClassName = cls.FullName; }
        public string ClassName { get; }
    }

    public enum IntentUriType { None = 0, Scheme = 1 }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000, ClearTask = 0x8000, NoHistory = 0x40000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        public Intent() { }
        public Intent(Context packageContext, Type type) { Type = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        /// <summary>The class the intent names (activity, receiver or service).</summary>
        public Type Type { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string MimeType { get; private set; }
        public ActivityFlags Flags { get; set; }
        public Android.OS.Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { MimeType = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        private Intent Put(string name, object value)
        {
            (Extras ??= new Android.OS.Bundle()).Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, int[] value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value);
        public Intent PutExtras(Android.OS.Bundle extras) { foreach (var kv in extras.Values) Put(kv.Key, kv.Value); return this; }

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public int[] GetIntArrayExtra(string name) => Extras?.GetIntArray(name);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);

        /// <summary>
        /// Returns the target itself, where Android wraps it in a new intent whose action is
        /// ACTION_CHOOSER.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;

        /// <summary>
        /// The text is this stub's own form of class, action and extras, not Android's intent URI
        /// syntax.
        /// </summary>
        public string ToUri(IntentUriType flags) => "intent:" + Type?.FullName + "#" + Action + string.Concat((Extras?.Values ?? new Dictionary<string, object>()).Select(kv => ";" + kv.Key + "=" + kv.Value));
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);

        /// <summary>Runs the receiver the intent names; an intent without a class reaches the app's
        /// receivers whose [IntentFilter] lists its action.</summary>
        internal static void Deliver(Context context, Intent intent)
        {
            // Matching receivers run even for implicit broadcasts, which Android 8 and later no
            // longer deliver for most actions to receivers declared in the manifest.
            IEnumerable<Type> targets;
            if (intent.Type != null) targets = new[] { intent.Type };
            else
                targets = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                    .Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                        && t.GetCustomAttributes(typeof(Android.App.IntentFilterAttribute), true).Cast<Android.App.IntentFilterAttribute>()
                            .Any(f => f.Actions.Contains(intent.Action)));
            foreach (Type t in targets.ToList())
            {
                if (!typeof(BroadcastReceiver).IsAssignableFrom(t)) continue;
                var receiver = (BroadcastReceiver)Activator.CreateInstance(t);
                Android.StandIn.Device.RunOnUi(() => receiver.OnReceive(context, intent));
            }
        }

        private static IEnumerable<Type> Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Permission { get; set; }
    }

    public interface IDialogInterface
    {
        void Dismiss();
        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class ClipData : Java.Lang.Object
    {
        public class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public string Text { get; }
            public Java.Lang.ICharSequence TextFormatted => new Java.Lang.String(Text);
        }

        private readonly Item item;
        private ClipData(Item item) { this.item = item; }
        public static ClipData NewPlainText(string label, string text) => new ClipData(new Item(text));
        /// <summary>
        /// A clip always has one item and GetItemAt ignores the index, while Android throws for an
        /// index past the last item.
        /// </summary>
        public int ItemCount => 1;
        public Item GetItemAt(int index) => item;
    }

    /// <summary>The device's clipboard: the text the device or the app set last.</summary>
    public class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();
        private readonly List<IOnPrimaryClipChangedListener> listeners = new();

        public interface IOnPrimaryClipChangedListener
        {
            void OnPrimaryClipChanged();
        }

        public bool HasPrimaryClip => Android.StandIn.Device.ClipboardText != null;

        public ClipData PrimaryClip
        {
            get => HasPrimaryClip ? ClipData.NewPlainText("", Android.StandIn.Device.ClipboardText) : null;
            // A null clip clears the text here, while Android's SetPrimaryClip throws on null.
            set => SetText(value?.GetItemAt(0).Text);
        }

        public string Text { get => Android.StandIn.Device.ClipboardText; set => SetText(value); }

        internal void SetText(string text)
        {
            Android.StandIn.Device.ClipboardText = text;
            foreach (var l in listeners.ToList()) Android.StandIn.Device.RunOnUi(l.OnPrimaryClipChanged);
        }

        public void AddPrimaryClipChangedListener(IOnPrimaryClipChangedListener listener) => listeners.Add(listener);
        public void RemovePrimaryClipChangedListener(IOnPrimaryClipChangedListener listener) => listeners.Remove(listener);
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object { }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Portrait = 1, FullUser = 13 }

    public enum Permission { Granted = 0, Denied = -1 }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Uid => 10000;
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName = "1.0";
        public long LongVersionCode = 1;
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Any package name gives version 1.0, while Android throws
        /// PackageManager.NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo();
        /// <summary>The device has no optional features.</summary>
        public bool HasSystemFeature(string name) => false;
    }
}

namespace Android.OS
{
    public interface IParcelable { }

    public interface IBinder { }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new();

        internal void Put(string key, object value) => Values[key] = value;
        public bool ContainsKey(string key) => Values.ContainsKey(key);
        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public string GetString(string key) => Values.TryGetValue(key, out object v) ? v as string : null;
        public int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Values.TryGetValue(key, out object v) && v is bool b ? b : defaultValue;
        public int[] GetIntArray(string key) => Values.TryGetValue(key, out object v) ? v as int[] : null;
        public string[] GetStringArray(string key) => Values.TryGetValue(key, out object v) ? v as string[] : null;
        public IEnumerable<string> KeySet() => Values.Keys;
    }

    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The device always reports Android 13 (API 33).
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }

        public static string Manufacturer => "StandIn";
        public static string Model => "Device";
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => Environment.TickCount64;
    }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>A handler posts to the device's UI thread.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored: every handler posts to the device's UI loop, whichever looper it
        /// was built for.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { Android.StandIn.Device.MainLoop.Post(_ => action(), null); return true; }
        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(_ => Post(action));
            return true;
        }
    }
}
