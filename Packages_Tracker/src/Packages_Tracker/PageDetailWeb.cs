/*
 * Hosts a fragment that shows a delivery's tracking web page in a WebView. It does this when the
 * delivery has exactly one tracker entry or a courier filter is set (filterCourier other than -1);
 * in that case it hides webViewLayout and loads the delivery's URL, and otherwise it shows that
 * layout and loads nothing. The delivery comes from a constructor argument, from the parent
 * activity, or from App.deliver when the parameterless constructor is used. OnCreateView inflates
 * and caches the view, SetFilters reapplies the rule after the delivery changes, and LoadURL
 * configures the WebView and attaches a client that shows the progress bar while a page loads.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

using Java.IO;
using System.Timers;

namespace Packages_Tracker
{
    public class PageDetailWeb : AndroidX.Fragment.App.Fragment
    {
        PackageDetailActivity parentActivity;
        global::Classes.ClaseDeliverTracker deliver;
        ProgressBar mProgressBar = null;
        bool isCreated = false;
        bool mustShow = false;
        View mView;
        Android.Webkit.WebView mWebView = null;
        LinearLayout mWebViewLayout;
        /// <summary>
        /// Stays true only when the parameterless constructor found no App.deliver; OnCreateView
        /// then returns no view, because deliver is unset.
        /// </summary>
        bool defaultConstructor;

        public PageDetailWeb()
        {
            //Constructor que es llamado por defecto en la creación del fragmento
            defaultConstructor = true;
            if (App.deliver != null)
            {
                deliver = App.deliver;
                // Example: two tracker entries with filterCourier -1 give false; a single entry,
                // or any filterCourier other than -1, gives true.
                mustShow = ((deliver.DeliverTracker.Count == 1) || (deliver.filterCourier != -1));
                defaultConstructor = false;
            }
        }

        public PageDetailWeb(global::Classes.ClaseDeliverTracker deliver)
        {
            this.deliver = deliver;
            mustShow = ((deliver.DeliverTracker.Count == 1) || (deliver.filterCourier != -1));
            defaultConstructor = false;
        }

        public PageDetailWeb(PackageDetailActivity activity)
        {
            parentActivity = activity;
            // This constructor takes deliver from the activity, since LoadURL and SetFilters read
            // that field.
            deliver = parentActivity.deliver;
            mustShow = ((parentActivity.deliver.DeliverTracker.Count == 1) || (parentActivity.deliver.filterCourier != -1));
            defaultConstructor = false;
        }

        /// <summary>
        /// Clearing isCreated makes the next OnCreateView inflate a fresh view, look up its widgets
        /// again and reload the page, instead of returning the cached mView.
        /// </summary>
        public void UpdateOnNextView()
        {
            //Poner la pagina pdetailweb para que en la proxima ves que se muestre se haga una actualización
            isCreated = false;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            
            if (!defaultConstructor)
            {
                // Recomputed on every view creation because the delivery's tracker list or courier
                // filter may have changed since construction.
                mustShow = ((deliver.DeliverTracker.Count == 1) || (deliver.filterCourier != -1));

                View v = inflater.Inflate(Resource.Layout.fragment_detail_web, container, false);

                // On a repeat creation with mustShow false, the layout is taken from the cached
                // mView, which is the view returned below; otherwise it comes from the new
                // inflation v.
                mWebViewLayout = ((!isCreated) || mustShow ? v : mView).FindViewById<LinearLayout>(Resource.Id.webViewLayout);
                if (mustShow)
                    mWebViewLayout.Visibility = ViewStates.Gone;

                else
                    mWebViewLayout.Visibility = ViewStates.Visible;

                // A fresh view replaces the cache on first creation and whenever the page must
                // show, so the WebView and progress bar belong to the returned view; otherwise the
                // earlier view and its loaded page are reused.
                if ((!isCreated) || mustShow)
                {
                    mView = v;

                    mProgressBar = v.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                    mWebView = v.FindViewById<Android.Webkit.WebView>(Resource.Id.webView1);

                    if (mustShow)
                    {
                        LoadURL();

                    }

                    isCreated = true;
                }
                return mView;

            }
            // Reached only when no delivery was available at construction, so the fragment
            // contributes no view.
            return null;
            
        }

        private void LoadURL()
        {
            // Needs mWebView and mProgressBar from OnCreateView; both callers run only after a
            // view has been created.
            Android.Webkit.WebSettings webSettings = mWebView.Settings;
            webSettings.JavaScriptEnabled = true;
            webSettings.LoadWithOverviewMode = true;
            webSettings.UseWideViewPort = true;
            webSettings.JavaScriptCanOpenWindowsAutomatically = true;
            webSettings.DomStorageEnabled = true;
            webSettings.BuiltInZoomControls = true;
            mWebView.SetWebViewClient(new mWebViewClient(mProgressBar));
            string urlTrat = deliver.urlToNavigate;

            if (urlTrat.Contains("intent"))
            {
                urlTrat = urlTrat.Replace("intent", "https");
            }
            else if (!urlTrat.Contains("http"))
            {
                urlTrat = "http://" + urlTrat;
            }

            mWebView.LoadUrl(urlTrat);
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
        }

        public override void OnInflate(Context context, IAttributeSet attrs, Bundle savedInstanceState)
        {
            base.OnInflate(context, attrs, savedInstanceState);
        }


        public void SetFilters()
        {
            // mWebViewLayout is null until OnCreateView has run, so a call before the view exists
            // does nothing, and the rule is applied when the view is created instead.
            if (mWebViewLayout != null)
            {
                mustShow = ((deliver.DeliverTracker.Count == 1) || (deliver.filterCourier != -1));
                if (mustShow)
                    mWebViewLayout.Visibility = ViewStates.Gone;

                else
                    mWebViewLayout.Visibility = ViewStates.Visible;

                if (mustShow)
                    LoadURL();
            }

        }


        /// <summary>
        /// Shows the progress bar from page start until page finish, using the bar found in the
        /// same inflated view as the WebView.
        /// </summary>
        public class mWebViewClient : Android.Webkit.WebViewClient
        {
            private ProgressBar mProgressBar;
            public mWebViewClient(ProgressBar progressBar)
            {
                mProgressBar = progressBar;
            }

            public override void OnPageStarted(Android.Webkit.WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);

                mProgressBar.Visibility = ViewStates.Visible;
            }
            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);

                mProgressBar.Visibility = ViewStates.Gone;

            }


        }
    }
}
