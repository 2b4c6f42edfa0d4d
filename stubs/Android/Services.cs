// Stand-in for the Android pieces outside the screen (Android.Appwidget, Android.Webkit,
// Android.Animation, Android.Provider, Android.Runtime attributes) and for the libraries the app
// calls: Material (views, bottom sheets, MaterialAlertDialogBuilder), Google Play services (Maps draw
// nothing; Ads show nothing; Sign-In grants no account), Microsoft.Maui essentials (Platform, Clipboard,
// FileSystem, MainThread), Firebase Crashlytics (records nothing), Plugin.InAppBilling (nothing is
// purchased unless a test calls CrossInAppBilling.SetPurchased) and MSAL's Android-only helper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Runtime
{
    /// <summary>
    /// Imitates platform and library types just far enough for the app to run on a simulated
    /// device. Calls that would reach Google Play, Firebase, an ad server or a billing store return
    /// fixed results. Other calls record what the app asked for, such as placed widgets and their
    /// views, map markers and camera moves, and purchases set by a test, for the device to show.
    /// Map delivery, sign-in results, script results, page-finished callbacks and main-thread work
    /// are handed to Android.StandIn.Device's main loop or its RunOnUi rather than being invoked
    /// directly by the caller.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Content
{
    public partial class ComponentName
    {
        public ComponentName(Context context, Java.Lang.Class cls) { ClassName = ((Type)cls.Value).FullName; }
    }
}

namespace Android.Appwidget
{
    public class AppWidgetManager : Java.Lang.Object
    {
        public const int InvalidAppwidgetId = 0;
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetIds = "appWidgetIds";

        /// <summary>Widgets placed on the device's home screen: id → provider class (full name).</summary>
        public static Dictionary<int, string> Placed { get; } = new();

        private static readonly AppWidgetManager instance = new AppWidgetManager();
        public static AppWidgetManager GetInstance(Context context) => instance;

        public int[] GetAppWidgetIds(ComponentName provider) => Placed.Where(p => p.Value == provider.ClassName).Select(p => p.Key).ToArray();
        public void UpdateAppWidget(int appWidgetId, Android.Widget.RemoteViews views) => Android.StandIn.Device.Widgets[appWidgetId] = views;
        public void UpdateAppWidget(int[] appWidgetIds, Android.Widget.RemoteViews views) { foreach (int id in appWidgetIds) UpdateAppWidget(id, views); }
        public void UpdateAppWidget(ComponentName provider, Android.Widget.RemoteViews views) => UpdateAppWidget(GetAppWidgetIds(provider), views);
        public void NotifyAppWidgetViewDataChanged(int[] appWidgetIds, int viewId) => Android.StandIn.HomeScreen.DataChanged(appWidgetIds);
        public void NotifyAppWidgetViewDataChanged(int appWidgetId, int viewId) => Android.StandIn.HomeScreen.DataChanged(new[] { appWidgetId });
    }

    public class AppWidgetProvider : BroadcastReceiver
    {
        /// <summary>
        /// Only the update, enabled and disabled actions are dispatched. Android's
        /// AppWidgetProvider also turns the deleted broadcast into OnDeleted, but this stub never
        /// calls OnDeleted.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            var manager = AppWidgetManager.GetInstance(context);
            switch (intent.Action)
            {
                case AppWidgetManager.ActionAppwidgetUpdate:
                    int[] ids = intent.GetIntArrayExtra(AppWidgetManager.ExtraAppwidgetIds);
                    if (ids != null && ids.Length > 0) OnUpdate(context, manager, ids);
                    break;
                case "android.appwidget.action.APPWIDGET_ENABLED": OnEnabled(context); break;
                case "android.appwidget.action.APPWIDGET_DISABLED": OnDisabled(context); break;
            }
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
        public virtual void OnEnabled(Context context) { }
        public virtual void OnDisabled(Context context) { }
        public virtual void OnDeleted(Context context, int[] appWidgetIds) { }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public string UserAgentString { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    /// <summary>
    /// Loads a page over HTTP as a browser would (no scripts run: there is no browser engine here)
    /// and tells its client the page started and finished, on the UI thread. Of scripts, only the
    /// page's document.documentElement.outerHTML is answered; others give "null".
    /// </summary>
    public class WebView : Android.Views.ViewGroup
    {
        private WebViewClient client;
        private string html;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public async void LoadUrl(string url)
        {
            Url = url;
            html = null;
            client?.OnPageStarted(this, url, null);
            try
            {
                using var http = new System.Net.Http.HttpClient();
                html = await http.GetStringAsync(url);
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Debug("WebView", url + ": " + e.Message);
            }
            if (Url == url)
                Android.StandIn.Device.RunOnUi(() => client?.OnPageFinished(this, url));
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            string value = script.Contains("document.documentElement.outerHTML") && html != null
                ? System.Text.Json.JsonSerializer.Serialize(html) : "null";
            Android.StandIn.Device.RunOnUi(() => resultCallback?.OnReceiveValue(new Java.Lang.String(value)));
        }

        public void StopLoading() => Url = null;
        public void Reload() => LoadUrl(Url);
    }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();
        /// <summary>
        /// The callback is never called in this stub, whereas Android's CookieManager reports
        /// through it whether any cookies were removed.
        /// </summary>
        public void RemoveAllCookies(IValueCallback callback) { }
        public void Flush() { }
        public void SetAcceptCookie(bool accept) { }
        /// <summary>The stand-in's web view keeps no cookies, so a page has none.</summary>
        public string GetCookie(string url) => null;
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }

    public class Animator : Java.Lang.Object
    {
        public interface IAnimatorListener
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
            void OnAnimationRepeat(Animator animation);
        }

        internal readonly List<IAnimatorListener> Listeners = new();
        public void AddListener(IAnimatorListener listener) => Listeners.Add(listener);
        public virtual void Start() { }
        public virtual void Cancel() { }
    }

    public abstract class AnimatorListenerAdapter : Java.Lang.Object, Animator.IAnimatorListener
    {
        public virtual void OnAnimationStart(Animator animation) { }
        public virtual void OnAnimationEnd(Animator animation) { }
        public virtual void OnAnimationCancel(Animator animation) { }
        public virtual void OnAnimationRepeat(Animator animation) { }
    }

    /// <summary>Runs at once to its end value: listeners see the start, the last value and the end.</summary>
    public class ValueAnimator : Animator
    {
        public interface IAnimatorUpdateListener
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }

        private int[] values;
        private readonly List<IAnimatorUpdateListener> updateListeners = new();

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { values = values, AnimatedValue = values.FirstOrDefault() };

        public Java.Lang.Object AnimatedValue { get; private set; }
        public long Duration { get; private set; }

        public ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        /// <summary>
        /// The interpolator is ignored here, and Start never reads Duration. Android's
        /// ValueAnimator uses both to pace the values over time.
        /// </summary>
        public void SetInterpolator(ITimeInterpolator value) { }
        public void AddUpdateListener(IAnimatorUpdateListener listener) => updateListeners.Add(listener);

        public override void Start()
        {
            foreach (var l in Listeners.ToList()) l.OnAnimationStart(this);
            AnimatedValue = values.Last();
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            foreach (var l in updateListeners.ToList()) l.OnAnimationUpdate(this);
            foreach (var l in Listeners.ToList()) l.OnAnimationEnd(this);
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
        public const string ExtraAppPackage = "android.provider.extra.APP_PACKAGE";
    }

    /// <summary>Named only by a `using static`.</summary>
    public static class Telephony { }

    /// <summary>Named only by `using static`s.</summary>
    public static class ContactsContract
    {
        public static class CommonDataKinds { }
    }
}

namespace Android.Print
{
    /// <summary>Named only by a `using static`.</summary>
    public sealed class PrintAttributes : Java.Lang.Object { }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }
}

namespace Google.Android.Material.MaterialSwitch
{
    public class MaterialSwitch : global::Android.Widget.CompoundButton
    {
        public MaterialSwitch(Context context) : base(context) { }
        public MaterialSwitch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : global::Android.Widget.LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Hint { get; set; }

        /// <summary>The text field it holds (its first EditText child).</summary>
        public global::Android.Widget.EditText EditText => Children.OfType<global::Android.Widget.EditText>().FirstOrDefault();
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
    }

    public class MaterialAutoCompleteTextView : global::Android.Widget.AutoCompleteTextView
    {
        public MaterialAutoCompleteTextView(Context context) : base(context) { }
        public MaterialAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetSimpleItems(string[] stringArray) => Items = stringArray.ToList();
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : global::Android.Widget.FrameLayout
    {
        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        private IOnNavigationItemSelectedListener listener;
        private readonly IMenu menu;

        public BottomNavigationView(Context context) : this(context, null) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { menu = new global::Android.Views.Menu(context); }

        public IMenu Menu => menu;
        /// <summary>
        /// This is a plain property here, so setting it neither selects the item nor calls the
        /// listener. In Material's BottomNavigationView, setting SelectedItemId acts like a tap.
        /// Only SelectItem calls the listener in this stub.
        /// </summary>
        public int SelectedItemId { get; set; }

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, menu);
        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => this.listener = listener;

        /// <summary>The device taps a menu item of the bar.</summary>
        public bool SelectItem(int itemId)
        {
            IMenuItem item = menu.FindItem(itemId);
            if (item == null || !item.IsVisible) return false;
            bool selected = listener?.OnNavigationItemSelected(item) ?? true;
            if (selected) SelectedItemId = itemId;
            return selected;
        }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : global::Android.Widget.LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// This is always 0, and SetExpanded does nothing in this stub. Material's AppBarLayout
        /// derives the range from its scrolling children and expands or collapses the bar.
        /// </summary>
        public int TotalScrollRange => 0;
        public void SetExpanded(bool expanded) { }

        public class ScrollingViewBehavior : AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }
            public ScrollingViewBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }
    }
}

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder : AndroidX.AppCompat.App.AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
    }

    public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public override global::Android.App.Dialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState) => new BottomSheetDialog(Activity);
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>Shows nothing.</summary>
    public class AdView : global::Android.Widget.FrameLayout
    {
        public AdView(Context context) : base(context) { }
        public AdView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void LoadAd(AdRequest request) { }
        public void Pause() { }
        public void Resume() { }
        public void Destroy() { }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class BitmapDescriptor : Java.Lang.Object { }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(global::Android.Graphics.Bitmap image) => new BitmapDescriptor();
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;
        public MarkerOptions Anchor(float u, float v) => this;
        public MarkerOptions InvokeZIndex(float zIndex) => this;
    }

    public class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options) { Position = options.Position; Title = options.Title; }
        public LatLng Position { get; }
        public string Title { get; }
        public void ShowInfoWindow() { }
    }

    public class PolylineOptions : Java.Lang.Object
    {
        public IList<LatLng> Points { get; } = new List<LatLng>();
        public PolylineOptions Add(LatLng point) { Points.Add(point); return this; }
        public PolylineOptions InvokeColor(int color) => this;
        public PolylineOptions InvokeWidth(float width) => this;
    }

    public class Polyline : Java.Lang.Object
    {
        internal Polyline(PolylineOptions options) { Points = options.Points.ToList(); }
        public IList<LatLng> Points { get; }
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool MapToolbarEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
    }

    /// <summary>Draws nothing; it keeps the markers and lines the app adds and the camera's last move (the device prints them).</summary>
    public class GoogleMap : Java.Lang.Object
    {
        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker marker) { Marker = marker; }
            public Marker Marker { get; }
            public bool Handled { get; set; }
        }

        public List<Marker> Markers { get; } = new();
        public List<Polyline> Polylines { get; } = new();
        public CameraUpdate Camera { get; private set; }
        public UiSettings UiSettings { get; } = new UiSettings();
        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options); Markers.Add(m); return m; }
        public Polyline AddPolyline(PolylineOptions options) { var p = new Polyline(options); Polylines.Add(p); return p; }
        public void AnimateCamera(CameraUpdate update) => Camera = update;
        public void MoveCamera(CameraUpdate update) => Camera = update;
        public void Clear() { Markers.Clear(); Polylines.Clear(); }
    }

    public class MapView : global::Android.Widget.FrameLayout
    {
        private GoogleMap map;

        /// <summary>The map once GetMapAsync delivered it (the device prints it).</summary>
        public GoogleMap Map => map;

        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void OnCreate(global::Android.OS.Bundle savedInstanceState) { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }

        public void GetMapAsync(IOnMapReadyCallback callback) =>
            Android.StandIn.Device.MainLoop.Post(_ => callback.OnMapReady(map ??= new GoogleMap()), null);
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        /// <summary>
        /// This is always 4 in this stub, whatever failed, whereas Play services reports the code
        /// of the actual failure.
        /// </summary>
        public int ErrorCode => 4;
    }
}

namespace Android.Gms.Common.Api
{
    public class Scope : Java.Lang.Object
    {
        public Scope(string scopeUri) { ScopeUri = scopeUri; }
        public string ScopeUri { get; }
    }
}

namespace Android.Gms.Common.Apis
{
    public class ApiException : Java.Lang.Exception
    {
        public ApiException(int statusCode) : base(statusCode + ": sign-in is not available") { StatusCode = statusCode; }
        public int StatusCode { get; }
    }

    public interface IResult { }

    public class Api : Java.Lang.Object { }

    public class ResultCallback<T> : Java.Lang.Object where T : Java.Lang.Object
    {
        private readonly Action<T> callback;
        public ResultCallback(Action<T> callback) { this.callback = callback; }
        internal void Deliver(T result) => callback(result);
    }

    public class PendingResult : Java.Lang.Object
    {
        private readonly Java.Lang.Object result;
        internal PendingResult(Java.Lang.Object result) { this.result = result; }

        /// <summary>Never done at once: the result is delivered to the callback.</summary>
        public bool IsDone => false;
        public Java.Lang.Object Get() => result;
        public void SetResultCallback<T>(ResultCallback<T> callback) where T : Java.Lang.Object =>
            Android.StandIn.Device.MainLoop.Post(_ => callback.Deliver((T)result), null);
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
            public Builder EnableAutoManage(AndroidX.Fragment.App.FragmentActivity activity, IOnConnectionFailedListener listener) => this;
            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener) => this;
            public Builder AddApi(Api api, Java.Lang.Object options) => this;
            public GoogleApiClient Build() => new GoogleApiClient();
        }
    }
}

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        private readonly Java.Lang.Exception error;
        internal Task(Java.Lang.Exception error) { this.error = error; }
        public bool IsSuccessful => error == null;
        public Java.Lang.Exception Exception => error;
        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => throw error;
        public Java.Lang.Object Result => throw error;
    }
}

namespace Android.Gms.Auth.Api
{
    using Android.Gms.Auth.Api.SignIn;
    using Android.Gms.Common.Apis;

    public static class Auth
    {
        public static Api GOOGLE_SIGN_IN_API { get; } = new Api();
        public static IGoogleSignInApi GoogleSignInApi { get; } = new NoAccountSignInApi();

        private class NoAccountSignInApi : IGoogleSignInApi
        {
            public PendingResult SilentSignIn(GoogleApiClient client) => new PendingResult(new GoogleSignInResult());
        }
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    using Android.Gms.Common.Apis;

    public interface IGoogleSignInApi
    {
        PendingResult SilentSignIn(GoogleApiClient client);
    }

    public class GoogleSignInAccount : Java.Lang.Object
    {
        public string DisplayName { get; }
        public string Email { get; }
        public string FamilyName { get; }
        public string GivenName { get; }
        public string ServerAuthCode { get; }
        public ICollection<Android.Gms.Common.Api.Scope> RequestedScopes { get; }
    }

    /// <summary>Always the result of a failed sign-in: no account.</summary>
    public class GoogleSignInResult : Java.Lang.Object
    {
        public bool IsSuccess => false;
        public GoogleSignInAccount SignInAccount => null;
    }

    public class GoogleSignInOptions : Java.Lang.Object
    {
        public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions();

        public class Builder : Java.Lang.Object
        {
            public Builder(GoogleSignInOptions options) { }
            public Builder RequestProfile() => this;
            public Builder RequestEmail() => this;
            public Builder RequestServerAuthCode(string serverClientId) => this;
            public Builder RequestServerAuthCode(string serverClientId, bool forceCodeForRefreshToken) => this;
            public Builder RequestScopes(Android.Gms.Common.Api.Scope scope, params Android.Gms.Common.Api.Scope[] scopes) => this;
            public GoogleSignInOptions Build() => new GoogleSignInOptions();
        }
    }

    public class GoogleSignInClient : Java.Lang.Object
    {
        /// <summary>No activity answers it: the caller gets "canceled" back.</summary>
        public Intent SignInIntent => new Intent("com.google.android.gms.auth.GOOGLE_SIGN_IN");
        public void SignOut() { }
        public void RevokeAccess() { }
    }

    public static class GoogleSignIn
    {
        public const int SignInCancelled = 12501;
        public static GoogleSignInClient GetClient(global::Android.App.Activity activity, GoogleSignInOptions options) => new GoogleSignInClient();
        /// <summary>
        /// This is always null here, whereas Play services returns the account of an earlier
        /// sign-in if one is kept.
        /// </summary>
        public static GoogleSignInAccount GetLastSignedInAccount(Context context) => null;
        /// <summary>
        /// The intent is ignored, and the task always fails with an ApiException of status 12501.
        /// Play services would give the account when the result intent holds a successful sign-in.
        /// </summary>
        public static Android.Gms.Tasks.Task GetSignedInAccountFromIntent(Intent data) => new Android.Gms.Tasks.Task(new ApiException(SignInCancelled));
    }
}

namespace Firebase.Crashlytics
{
    /// <summary>Records nothing.</summary>
    public class FirebaseCrashlytics : Java.Lang.Object
    {
        public static FirebaseCrashlytics Instance { get; } = new FirebaseCrashlytics();
        public void SetCrashlyticsCollectionEnabled(bool enabled) { }
        public void Log(string message) { }
        public void RecordException(Java.Lang.Throwable throwable) { }
        public void SetUserId(string identifier) { }
        public void SendUnsentReports() { }
    }
}

namespace Plugin.InAppBilling
{
    public enum ItemType { InAppPurchase, Subscription }

    public enum PurchaseState { Unknown, Purchased, Canceled, Refunded, PaymentPending, Restored, Failed }

    public enum PurchaseError { BillingUnavailable, DeveloperError, ItemUnavailable, GeneralError, UserCancelled, AppStoreUnavailable, AlreadyOwned, ServiceUnavailable, NotOwned }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message = null) : base(message ?? error.ToString()) { PurchaseError = error; }
        public PurchaseError PurchaseError { get; }
    }

    public class InAppBillingProduct
    {
        public string Name { get; set; }
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string TransactionIdentifier { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public PurchaseState State { get; set; }
        public DateTime TransactionDateUtc { get; set; }
    }

    /// <summary>The store: it answers each product asked for (with no price) and nothing is bought, unless a test calls SetPurchased.</summary>
    public class InAppBillingImplementation
    {
        internal static readonly Dictionary<string, InAppBillingPurchase> Purchases = new();

        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);
        public Task DisconnectAsync() => Task.CompletedTask;

        /// <summary>The store knows each product asked for, by its id; it has no price list here.</summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds) =>
            Task.FromResult<IEnumerable<InAppBillingProduct>>(productIds.Select(id => new InAppBillingProduct { ProductId = id, Name = id, LocalizedPrice = "" }).ToList());

        /// <summary>
        /// The item type is ignored, so every recorded purchase is returned, subscriptions and
        /// one-time products alike. The plugin asks the store only for purchases of the given type.
        /// </summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult<IEnumerable<InAppBillingPurchase>>(Purchases.Values.ToList());

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null, string obfuscatedProfileId = null) =>
            Task.FromResult(Purchases.TryGetValue(productId, out var p) ? p : null);

        public Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier) => Task.FromResult(Purchases.Remove(productId));

        /// <summary>
        /// Every identifier is reported as finalized without being checked against Purchases. The
        /// plugin acknowledges each one with the store and can report failures.
        /// </summary>
        public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifier) =>
            Task.FromResult(transactionIdentifier.Select(t => (t, true)));
    }

    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();

        /// <summary>For tests only: the store reports this product as bought.</summary>
        public static void SetPurchased(string productId, PurchaseState state = PurchaseState.Purchased) =>
            InAppBillingImplementation.Purchases[productId] = new InAppBillingPurchase
            {
                Id = productId,
                ProductId = productId,
                TransactionIdentifier = "test-" + productId,
                PurchaseToken = "test-" + productId,
                State = state,
                TransactionDateUtc = DateTime.UtcNow,
            };
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static global::Android.App.Activity CurrentActivity { get; internal set; }
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle) => CurrentActivity = activity;
        public static void Init(global::Android.App.Application application) { }
        /// <summary>
        /// This does nothing here, whereas MAUI's Platform passes the results on to pending
        /// permission requests so they can complete.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) { }
    }

    public static class MainThread
    {
        public static bool IsMainThread => Android.StandIn.Device.MainLoop.IsOnLoop;
        public static void BeginInvokeOnMainThread(Action action) => Android.StandIn.Device.MainLoop.Post(_ => action(), null);

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            var done = new TaskCompletionSource();
            Android.StandIn.Device.RunOnUi(() => { try { action(); done.SetResult(); } catch (Exception e) { done.SetException(e); } });
            return done.Task;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    /// <summary>The device's clipboard.</summary>
    public static class Clipboard
    {
        public static bool HasText => !string.IsNullOrEmpty(Android.StandIn.Device.ClipboardText);
        public static Task SetTextAsync(string text) { Android.Content.ClipboardManager.Instance.SetText(text); return Task.CompletedTask; }
        public static Task<string> GetTextAsync() => Task.FromResult(Android.StandIn.Device.ClipboardText);
    }
}

namespace Microsoft.Maui.Storage
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Android.Content.Context.DataDir;
        public static string CacheDirectory => System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Android.Content.Context.DataDir, "cache")).FullName;
    }
}

namespace Microsoft.Identity.Client
{
    /// <summary>MSAL's Android-only helper: no interactive sign-in runs here, so it has nothing to continue.</summary>
    public static class AuthenticationContinuationHelper
    {
        public static void SetAuthenticationContinuationEventArgs(int requestCode, global::Android.App.Result resultCode, Intent data) { }
    }
}
