/*
 * Opens a WebView dialog that loads a page from urlToStartNavigate and reports back through the
 * Dismissed event. A constructor stores the name, nombreProvFix, an optional numSeguimiento and
 * two URLs. OnCreateDialog clears cookies, configures the WebView with a PackagesWebViewClient
 * that receives this fragment, and starts loading. When the dialog closes, OnDismiss stops loading
 * if Result is still Cancel, hides the progress bar and raises Dismissed with stringResponse and
 * Result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using AndroidX.Fragment.App;

using Packages_Tracker.Common;

namespace Packages_Tracker
{
    public class DialogPackagesWeb : DialogFragment
    {
        /// <summary>
        /// Starts as Cancel in every constructor; OnDismiss reads it to decide whether loading is
        /// stopped.
        /// </summary>
        public DialogPackagesWebResult Result;
        public string stringResponse;
        /// <summary>
        /// Set to true by OnDismiss when the dialog closes while Result is still Cancel.
        /// </summary>
        public bool manualStopped;
        AlertDialog mAlertDialog;
        public ProgressBar mProgressBar;
        string nombre;
        string nombreProvFix;
        string numSeguimiento;
        string urlToStartNavigate;
        string urlDestiny;
        WebView mWebView;
        /// <summary>
        /// Raised without a null check in OnDismiss, so a handler must be attached before the
        /// dialog can be dismissed.
        /// </summary>
        public event DialogPackagesWebEventHandler Dismissed;

        /// <summary>
        /// Without lookup data the fragment starts as Cancel and dismisses itself once created.
        /// </summary>
        public DialogPackagesWeb()
        {
            Result = DialogPackagesWebResult.Cancel;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Only the parameterless constructor leaves the start URL null, so an instance without
            // lookup data closes straight away.
            if (urlToStartNavigate == null)
            {
                this.Dismiss();
            }
        }

        public DialogPackagesWeb(string nombre, string nombreProvFix, string urlToNavigate, string urlDestiny)
        {
            Result = DialogPackagesWebResult.Cancel;
            this.nombre = nombre;
            this.nombreProvFix = nombreProvFix;
            this.urlToStartNavigate = urlToNavigate;
            this.urlDestiny = urlDestiny;
        }

        /// <summary>
        /// Same as the four-argument constructor plus numSeguimiento, which the other constructor
        /// leaves null.
        /// </summary>
        public DialogPackagesWeb(string nombre, string nombreProvFix, string numSeguimiento, string urlToNavigate, string urlDestiny)
        {
            Result = DialogPackagesWebResult.Cancel;
            this.nombre = nombre;
            this.nombreProvFix = nombreProvFix;
            this.numSeguimiento = numSeguimiento;
            this.urlToStartNavigate = urlToNavigate;
            this.urlDestiny = urlDestiny;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_packages_web, null);

            // Runs before navigation, so the page loads without cookies left from earlier.
            ClearCookies();
            mWebView = view.FindViewById<WebView>(Resource.Id.webview);

            TextView txtNombre = view.FindViewById<TextView>(Resource.Id.txtNombre);
            txtNombre.Visibility = ViewStates.Visible;
            txtNombre.Text = nombre;
            txtNombre.Typeface = App.mFont;
            mProgressBar = view.FindViewById<ProgressBar>(Resource.Id.progress);
            mProgressBar.Visibility = ViewStates.Visible;

            // The client gets this fragment along with nombreProvFix, numSeguimiento and both
            // URLs.
            PackagesWebViewClient mWebViewClient = new PackagesWebViewClient(this, nombreProvFix, numSeguimiento, urlToStartNavigate, urlDestiny);
            WebSettings webSettings = mWebView.Settings;
            webSettings.JavaScriptEnabled = true;
            webSettings.LoadWithOverviewMode = true;
            webSettings.UseWideViewPort = true;
            webSettings.JavaScriptCanOpenWindowsAutomatically = true;
            webSettings.DomStorageEnabled = true;
            webSettings.BuiltInZoomControls = true;
            mWebView.SetWebViewClient(mWebViewClient);

            // Loading starts before the dialog is returned, while the progress bar is already
            // visible.
            StartNavigation();

            builder.SetView(view);

            mAlertDialog = builder.Create();
            mAlertDialog.Show();

            return mAlertDialog;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Only a result still at Cancel stops the page and calls the base OnDismiss; any other
            // result skips both.
            if (Result == DialogPackagesWebResult.Cancel)
            {
                manualStopped = true;
                this.mWebView.StopLoading();
                base.OnDismiss(dialog);
            }

            mProgressBar.Visibility = ViewStates.Gone;

            // Passes the response text and the result to the subscriber.
            Dismissed(this, new DialogPackagesWebEventArgs() { StringResponse = this.stringResponse, Result = Result });
        }

        void StartNavigation()
        {
            mWebView.LoadUrl(urlToStartNavigate);
        }

        public void ClearCookies()
        {
            // Removes every stored cookie with no completion callback, then Flush writes the
            // change to storage.
            CookieManager.Instance.RemoveAllCookies(null);
            CookieManager.Instance.Flush();
        }

        public delegate void DialogPackagesWebEventHandler(object sender, DialogPackagesWebEventArgs args);
    }
}
