// Stand-in for Android.App: Activity (its lifecycle, results between activities), Service, Dialog and
// AlertDialog (shown dialogs become the device's open dialog), the manifest attributes, PendingIntent,
// AlarmManager and notifications (recorded for the device to print).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public partial class Application
    {
        public Application() { }
    }

    public class Activity : ContextWrapper
    {
        private Activity caller;
        private int requestCode = -1;
        private Result resultCode = Result.Canceled;
        private Intent resultData;
        private View content;
        private LayoutInflater inflater;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public Window Window { get; }
        public virtual LayoutInflater LayoutInflater => inflater ??= new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        /// <summary>
        /// Always null in this stub; Android returns the view that currently has focus in the
        /// window.
        /// </summary>
        public View CurrentFocus => null;
        public override Context ApplicationContext => Application.Context;
        public virtual string Title { get; set; }

        /// <summary>The menu the activity filled in OnCreateOptionsMenu, for the device's "menu ID".</summary>
        public IMenu OptionsMenu { get; private set; }

        public Activity() { Window = new Window(this); }

        /// <summary>Creates the activity the intent names and runs its lifecycle up to OnResume.</summary>
        internal static Activity Start(Activity caller, Intent intent, int requestCode)
        {
            // Only an intent whose Type is an Activity subclass starts anything here. Android also
            // resolves implicit intents through intent filters, and throws
            // ActivityNotFoundException where this stub logs and returns null.
            if (intent.Type == null || !typeof(Activity).IsAssignableFrom(intent.Type))
            {
                Android.Util.Log.Debug("ActivityManager", "No activity for intent " + intent.Action + " " + intent.Data);
                return null;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Type);
            activity.Intent = intent;
            activity.caller = caller;
            activity.requestCode = requestCode;
            // The caller is neither paused nor stopped here. Android runs the caller's OnPause and
            // OnStop when a new activity comes on top, but Finish below resumes the caller all the
            // same.
            Android.StandIn.Device.Activities.Add(activity);
            Application.CurrentActivityChanged(activity);
            activity.OnCreate(null);
            // When OnCreate calls Finish, Finish has already run OnPause and OnStop as well.
            // Android goes straight from onCreate to onDestroy in that case.
            if (activity.IsFinishing) return activity;
            activity.OnStart();
            activity.OnResume();
            activity.Resumed();
            var menu = new Menu(activity);
            if (activity.OnCreateOptionsMenu(menu)) activity.OptionsMenu = menu;
            return activity;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        /// <summary>Hooks for the fragments an activity hosts.</summary>
        internal virtual void Resumed() { }
        internal virtual void Paused() { }
        internal virtual void Destroyed() { }

        /// <summary>Results reach fragments started for a result too.</summary>
        internal virtual void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) { content = view; }

        /// <summary>The activity's view tree (the device prints it).</summary>
        public View ContentView => content;

        public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);
        public View FindViewById(int id) => content?.FindViewById(id);

        public void RunOnUiThread(Action action) => Android.StandIn.Device.RunOnUi(action);

        public void StartActivityForResult(Intent intent, int requestCode) =>
            StartActivityForResult(intent, requestCode, (code, result, data) => DeliverResult(code, result, data));
        public void StartActivityForResult(Type activityType, int requestCode) => Start(this, new Intent(this, activityType), requestCode);
        public void StartActivity(Type type) => Start(this, new Intent(this, type), -1);
        internal void StartActivityForResult(Intent intent, int requestCode, Action<int, Result, Intent> fragmentResult)
        {
            var started = Start(this, intent, requestCode);
            if (started != null) started.fragmentResult = fragmentResult;
            // An activity of another app (Google sign-in, ...) that is not here answers "canceled",
            // as when the user backs out of it.
            else if (requestCode >= 0) Android.StandIn.Device.MainLoop.Post(_ => fragmentResult(requestCode, Result.Canceled, null), null);
        }
        private Action<int, Result, Intent> fragmentResult;

        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

        /// <summary>
        /// The whole teardown, result delivery and the caller's resume run synchronously inside
        /// this call. Android only requests the finish and runs these callbacks later.
        /// </summary>
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Paused();
            OnPause();
            OnStop();
            Destroyed();
            OnDestroy();
            Android.StandIn.Device.Activities.Remove(this);
            var top = Android.StandIn.Device.CurrentActivity;
            if (top != null) Application.CurrentActivityChanged(top);
            if (requestCode >= 0 && caller != null)
            {
                if (fragmentResult != null) fragmentResult(requestCode, resultCode, resultData);
                else caller.DeliverResult(requestCode, resultCode, resultData);
            }
            if (top != null && top == caller) { top.OnResume(); top.Resumed(); }
            Finished?.Invoke(resultCode);
        }

        /// <summary>Told the result when the activity finishes (the home screen's widget configuration).</summary>
        internal Action<Result> Finished;

        /// <summary>Destroys this activity and starts a new one of its kind in its place, as Android does (new theme, same intent).</summary>
        public void Recreate()
        {
            Paused();
            OnPause();
            OnStop();
            Destroyed();
            OnDestroy();
            var activity = (Activity)Activator.CreateInstance(GetType());
            (activity.Intent, activity.caller, activity.requestCode, activity.fragmentResult) = (Intent, caller, requestCode, fragmentResult);
            int index = Android.StandIn.Device.Activities.IndexOf(this);
            Android.StandIn.Device.Activities[index] = activity;
            Application.CurrentActivityChanged(Android.StandIn.Device.CurrentActivity);
            // The new instance gets an empty Bundle, not the state Android would have saved from
            // the old instance before destroying it.
            activity.OnCreate(new Bundle());
            activity.OnStart();
            activity.OnResume();
            activity.Resumed();
            var menu = new Menu(activity);
            if (activity.OnCreateOptionsMenu(menu)) activity.OptionsMenu = menu;
        }
    }

    public partial class Application
    {
        /// <summary>Tells the MAUI stand-in which activity is on top.</summary>
        internal static void CurrentActivityChanged(Activity activity) => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity = activity;
    }

    public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { None = 0, Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public Type ParentActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Permission { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataMimeType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private View content;
        private string title;

        public Dialog(Context context) { Context = context; Window = new Window(context); }

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        /// <summary>The fragment that owns the dialog, told when it goes.</summary>
        internal Action OnGone;

        public virtual string TitleText => title;
        public View ContentView => content;

        public void SetTitle(string text) => title = text;
        public void SetTitle(int resId) => title = Context.GetString(resId);
        public void SetContentView(View view) => content = view;
        public void SetContentView(int layoutResID) => content = new LayoutInflater(Context).Inflate(layoutResID, null);
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored in this stub; Android cancels the dialog on a touch outside it when this is set.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Android.StandIn.Device.Dialogs.Add(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Android.StandIn.Device.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
            OnGone?.Invoke();
        }

        public virtual void Cancel()
        {
            // Android's Dialog.cancel ignores SetCancelable, which there governs only the back key
            // and outside touches. Here a dialog made non-cancelable cannot be cancelled at all.
            if (!Cancelable) return;
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>Buttons and message of an alert dialog (Android's and AppCompat's).</summary>
        internal readonly Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();
        internal string Message;

        public string MessageText => Message;
        public IEnumerable<string> ButtonTexts => Buttons.OrderBy(b => -(int)b.Key).Select(b => b.Key.ToString().ToLowerInvariant() + ": " + b.Value.Text);

        /// <summary>The device presses a button of the dialog (positive, negative, neutral).</summary>
        public virtual bool PressButton(DialogButtonType which)
        {
            if (!Buttons.TryGetValue(which, out var button)) return false;
            button.Handler?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
            return true;
        }
    }


    /// <summary>The builder Android's and AppCompat's alert dialogs share: it fills one dialog.</summary>
    public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object
        where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : Dialog
    {
        private readonly Context context;
        private readonly TDialog dialog;

        protected AlertDialogBuilder(Context context, TDialog dialog) { this.context = context; this.dialog = dialog; }

        private TBuilder Button(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            dialog.Buttons[(DialogButtonType)whichButton] = (text, handler);
            return (TBuilder)this;
        }

        public TBuilder SetTitle(string title) { dialog.SetTitle(title); return (TBuilder)this; }
        public TBuilder SetTitle(int titleId) { dialog.SetTitle(titleId); return (TBuilder)this; }
        public TBuilder SetMessage(string message) { dialog.Message = message; return (TBuilder)this; }
        public TBuilder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
        public TBuilder SetView(View view) { dialog.SetContentView(view); return (TBuilder)this; }
        public TBuilder SetView(int layoutResId) { dialog.SetContentView(layoutResId); return (TBuilder)this; }
        public TBuilder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return (TBuilder)this; }
        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-1, text, handler);
        public TBuilder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(-1, context.GetString(textId), handler);
        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-2, text, handler);
        public TBuilder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(-2, context.GetString(textId), handler);
        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(-3, text, handler);
        public TBuilder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(-3, context.GetString(textId), handler);
        /// <summary>
        /// Returns the same dialog on every call. Android's builder makes a new dialog for each
        /// Create.
        /// </summary>
        public TDialog Create() => dialog;
        public TDialog Show() { dialog.Show(); return dialog; }
    }

    public class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) =>
            Buttons[(DialogButtonType)whichButton] = (text, handler);

        public void SetView(View view) => SetContentView(view);

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, new AlertDialog(context)) { }
        }
    }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x8000000, Immutable = 0x4000000, Mutable = 0x2000000 }

    public class PendingIntent : Java.Lang.Object
    {
        private readonly Context context;
        public Intent Intent { get; }
        private readonly bool broadcast;

        private PendingIntent(Context context, Intent intent, bool broadcast) { this.context = context; Intent = intent; this.broadcast = broadcast; }

        /// <summary>
        /// The requestCode and flags are ignored and each call makes a new object, so NoCreate,
        /// UpdateCurrent and CancelCurrent have no effect here. Android hands back the existing
        /// pending intent for a matching intent and request code.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, false);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, true);

        /// <summary>Runs what the intent names, as the system does when the pending intent fires.</summary>
        public void Send()
        {
            if (broadcast) context.SendBroadcast(Intent);
            else context.StartActivity(Intent);
        }

        /// <summary>Fires with the extras of intent added to its own (Intent.fillIn), as a widget's collection row does.</summary>
        public void Send(Context context, int code, Intent intent)
        {
            var filled = new Intent { Type = Intent.Type, Action = Intent.Action, Data = Intent.Data };
            if (Intent.Extras != null) filled.PutExtras(Intent.Extras);
            if (intent?.Extras != null) filled.PutExtras(intent.Extras);
            if (broadcast) this.context.SendBroadcast(filled);
            else this.context.StartActivity(filled);
        }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    /// <summary>Alarms are kept, not fired: the device runs no clock for them.</summary>
    public class AlarmManager : Java.Lang.Object
    {
        public static readonly List<PendingIntent> Alarms = new();
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Alarms.Add(operation);
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Alarms.Add(operation);
        /// <summary>
        /// Removes only that same object. Android cancels any alarm whose intent matches, so a
        /// PendingIntent rebuilt just to cancel an alarm removes nothing here.
        /// </summary>
        public void Cancel(PendingIntent operation) => Alarms.Remove(operation);
    }

    public class Notification : Java.Lang.Object
    {
        public string Title;
        public string Text;
        public PendingIntent ContentIntent;
        public override string ToString() => Title + ": " + Text;
    }

    public enum NotificationImportance { Default = 3, High = 4, Low = 2 }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The name and importance are dropped in this stub; Android keeps both for the channel
        /// shown to the user.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public string Description { get; set; }
    }

    /// <summary>Posted notifications are recorded for the device.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing in this stub; Android registers the channel with the system.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }
        public void Notify(int id, Notification notification) => Android.StandIn.Device.Notifications[id] = notification;
        public void Cancel(int id) => Android.StandIn.Device.Notifications.Remove(id);
        public void CancelAll() => Android.StandIn.Device.Notifications.Clear();
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, Keyboard = 0x10, KeyboardHidden = 0x20, UiMode = 0x200 }
}
