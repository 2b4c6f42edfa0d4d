/*
 * Drives the dialog's progress bar from page-load events and, once a page whose address begins
 * with urlDestiny has finished loading, asks the page for its whole markup through JavaScript. The
 * nested callback then hands that markup to the dialog, sets its result and closes it. A finished
 * page is ignored when the dialog was stopped by hand or no destination was given.
 */
using Android.Views;
using Android.Webkit;

namespace Packages_Tracker
{
    /// <summary>
    /// Follows the carrier's pages in the web dialog: when the page at urlDestiny has loaded, its
    /// content becomes the dialog's response and the dialog closes as Done.
    /// </summary>
    public class PackagesWebViewClient : WebViewClient
    {
        private readonly DialogPackagesWeb dialog;
        private readonly string urlDestiny;

        public PackagesWebViewClient(DialogPackagesWeb dialog, string nombreProvFix, string numSeguimiento, string urlToStartNavigate, string urlDestiny)
        {
            this.dialog = dialog;
            this.urlDestiny = urlDestiny;
        }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            dialog.mProgressBar.Visibility = ViewStates.Visible;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            dialog.mProgressBar.Visibility = ViewStates.Gone;

            // StartsWith is a prefix test, so the destination followed by a query string or a
            // longer path still matches.
            if (dialog.manualStopped || string.IsNullOrEmpty(urlDestiny) || !url.StartsWith(urlDestiny))
                return;

            // EvaluateJavascript answers later on the UI thread, and the value it passes is the
            // JSON form of the result: the markup arrives as one quoted, escaped string.
            view.EvaluateJavascript("document.documentElement.outerHTML", new PageContentCallback(dialog));
        }

        private class PageContentCallback : Java.Lang.Object, IValueCallback
        {
            private readonly DialogPackagesWeb dialog;

            public PageContentCallback(DialogPackagesWeb dialog)
            {
                this.dialog = dialog;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                // stringResponse therefore holds the markup still in its JSON quoting; a null
                // value stays null.
                dialog.stringResponse = value?.ToString();
                dialog.Result = DialogPackagesWebResult.Done;
                dialog.Dismiss();
            }
        }
    }
}
