/*
 * Runs a shop sign-in inside a web view and hands what it yields to the fragment that opened it.
 * Each finished page load asks the page for its HTML. The callback passes the URL and the markup
 * to PageFinished, which ends the dialog with an error, ends it with a result, or waits for the
 * next page. Cancel, error and success all set the same finished flag, so any later page loads do
 * nothing.
 */
using System;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using AndroidX.Fragment.App;

using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The shop's sign-in page in a web view. eBay ends on its redirect with ?code=, which goes to
    /// GetWebViewResults; Amazon ends back on the order list, and its session cookies are the result.
    /// A page that does not load ends the dialog with an error toast and a log entry.
    /// </summary>
    public class DialogServiceWeb : DialogFragment
    {
        private readonly MainActivityFragment mainFragment;
        private readonly SettingsServicesFragment settingsFragment;
        private readonly ServicesLogin service;
        private readonly string culture;
        /// <summary>
        /// Set by Cancel, by a page that fails to load and by a found result; PageFinished returns
        /// early once it is true.
        /// </summary>
        private bool finished;
        ProgressBar mProgressBar;
        WebView mWebView;

        public DialogServiceWeb(MainActivityFragment fragment, ServicesLogin service, string culture)
        {
            mainFragment = fragment;
            this.service = service;
            this.culture = culture;
        }

        public DialogServiceWeb(SettingsServicesFragment fragment, ServicesLogin service, string culture)
        {
            settingsFragment = fragment;
            this.service = service;
            this.culture = culture;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_packages_web, null);

            // Clears every cookie of the app's web views, not only the shop's, so cookies read
            // later for Amazon come from this sign-in.
            CookieManager.Instance.RemoveAllCookies(null);
            TextView txtNombre = view.FindViewById<TextView>(Resource.Id.txtNombre);
            txtNombre.Text = service.ToString();
            mProgressBar = view.FindViewById<ProgressBar>(Resource.Id.progress);
            mProgressBar.Visibility = ViewStates.Visible;

            mWebView = view.FindViewById<WebView>(Resource.Id.webview);
            mWebView.Settings.JavaScriptEnabled = true;
            mWebView.Settings.DomStorageEnabled = true;
            mWebView.SetWebViewClient(new ServiceWebViewClient(this));
            // eBay starts at its authorize page; Amazon starts at the order list of the culture's
            // site.
            mWebView.LoadUrl(service == ServicesLogin.eBay ? ClaseEbayLogin.GetAuthorizeUrl(culture) : ClaseAmazonLogin.GetUrl(culture) + "/gp/your-account/order-history");

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetView(view);
            builder.SetNegativeButton(Resource.String.cancel, (s, e) => finished = true);
            return builder.Create();
        }

        /// <summary>Checks each loaded page: not loaded (no document), or the sign-in's end.</summary>
        private void PageFinished(string url, string html)
        {
            if (finished)
                return;
            mProgressBar.Visibility = ViewStates.Gone;

            // EvaluateJavascript hands back a JSON value, so a page with no document gives the
            // text "null" rather than a null reference.
            if (html == null || html == "null")
            {
                finished = true;
                App.AddToLog(service == ServicesLogin.eBay ? App.errorSB.eBay : App.errorSB.Amazon, App.errorType.ERROR, $"DialogServiceWeb{Environment.NewLine}Page not loaded: {url}", true, true);
                Toast.MakeText(Activity, Resource.String.service_connecterror, ToastLength.Long).Show();
                Dismiss();
                return;
            }

            string result = null;
            if (service == ServicesLogin.eBay)
                result = new Uri(url).Query.TrimStart('?').Split('&').Where(p => p.StartsWith("code=")).Select(p => Uri.UnescapeDataString(p.Substring(5))).FirstOrDefault();
            else if (url.Contains("order-history"))
                result = CookieManager.Instance.GetCookie(url);
            if (string.IsNullOrEmpty(result))
                return;

            finished = true;
            // The dialog closes before the result is passed on. Only one of the two fragments is
            // set, by whichever constructor was used, and the settings fragment also receives the
            // service and the culture.
            Dismiss();
            if (mainFragment != null)
                mainFragment.GetWebViewResults(result);
            settingsFragment?.GetWebViewResults(service, culture, result);
        }

        private class ServiceWebViewClient : WebViewClient
        {
            private readonly DialogServiceWeb dialog;

            public ServiceWebViewClient(DialogServiceWeb dialog)
            {
                this.dialog = dialog;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // The URL is captured now because the callback arrives later, and by then the web
                // view may have moved on.
                view.EvaluateJavascript("document.documentElement.outerHTML", new PageContentCallback(dialog, url));
            }
        }

        private class PageContentCallback : Java.Lang.Object, IValueCallback
        {
            private readonly DialogServiceWeb dialog;
            private readonly string url;

            public PageContentCallback(DialogServiceWeb dialog, string url)
            {
                this.dialog = dialog;
                this.url = url;
            }

            public void OnReceiveValue(Java.Lang.Object value) => dialog.PageFinished(url, value?.ToString());
        }
    }
}
