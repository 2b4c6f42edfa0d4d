/*
 * Shows a delivery's status events as a list inside a fragment, with pull-to-refresh. OnCreateView
 * builds the RecyclerView and its DetailListRecyclerAdapter from deliver.estadosByDate and
 * subscribes to the delivery's PropertyChanged; a pull runs UpdateDeliver, and an "estados" change
 * or a SetFilters call pushes the current estadosByDate into the adapter and swaps the list with
 * the empty-state panel as needed. OnDestroyView detaches both handlers and drops the adapter, and
 * SwipeRefreshLayoutCustom lets a pull start a refresh only when its NestedScrollView is at the
 * top.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Android.Graphics.Pdf;
using Android.Provider;
using Android.Runtime;
using Java.IO;
using Java.Net;
using Android.Views.InputMethods;
using Android.Util;
using System.Diagnostics;
using System.Timers;
using Java.Nio.Channels;
using Android.Content.PM;
using Android.Net;
using AndroidX.Core.Content.PM;
using AndroidX.Core.Content;
using Google.Android.Material.Tabs;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager2.Widget;
using Classes;
using Utilities;
using static Android.Provider.ContactsContract.CommonDataKinds;
using static Android.Provider.ContactsContract;
using static Java.Util.Jar.Attributes;

namespace Packages_Tracker
{
    public class PageDetailList : Fragment
    {
        // Parâmetros
        AppCompatActivity parentActivity;
        /// <summary>
        /// Source of estadosByDate for the list; null after the parameterless constructor until
        /// OnCreateView takes it from App.deliver.
        /// </summary>
        ClaseDeliverTracker deliver;

        // Componentes da activity
        RecyclerView mRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        DetailListRecyclerAdapter mAdapter;
        LinearLayout mTxtEmpty;
        SwipeRefreshLayoutCustom mSwipe;

        /// <summary>
        /// True while no delivery is known, in which case OnCreateView returns no view.
        /// </summary>
        bool defaultConstructor;

        /// <summary>
        /// Used when the framework recreates the fragment itself, so no delivery or activity is
        /// passed in.
        /// </summary>
        public PageDetailList()
        {
            defaultConstructor = true;
        }

        public PageDetailList(ClaseDeliverTracker deliver, AppCompatActivity activity)
        {
            parentActivity = activity;
            this.deliver = deliver;
            defaultConstructor = false;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // On a tablet the list lives inside MainActivity, so a recreated fragment recovers its
            // delivery from App.deliver; otherwise it stays empty.
            if (defaultConstructor && Activity != null && Activity.GetType() == typeof(MainActivity)
                && App.deliver != null && App.IsTablet(this.Context, null))
            {
                defaultConstructor = false;
                deliver = App.deliver;
                parentActivity = (AppCompatActivity)Activity;
            }

            if (defaultConstructor)
                return null;

            View view = inflater.Inflate(Resource.Layout.tab_detail_list, container, false);

            mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.mRecyclerView);
            mLayoutManager = new LinearLayoutManager(view.Context);
            // Auto-measure with nested scrolling turned off lets the RecyclerView take its full
            // content height, leaving scrolling to the NestedScrollView that the swipe layout
            // watches.
            mLayoutManager.AutoMeasureEnabled = true;

            mSwipe = view.FindViewById<SwipeRefreshLayoutCustom>(Resource.Id.LnrBaseSwipeList);
            NestedScrollView nested = view.FindViewById<NestedScrollView>(Resource.Id.NestedScrollView);
            mTxtEmpty = view.FindViewById<LinearLayout>(Resource.Id.LnrBaseSwipeLisNoData);
            TextView txtEmptyDesc = view.FindViewById<TextView>(Resource.Id.txtBaseSwipeLisNoData);
            mSwipe.SetView(nested);

            // GetAttribColorResource turns theme attributes into color resource ids, which these
            // setters expect, so the refresh colors follow the active theme.
            mSwipe.SetColorSchemeResources(ThemeHandler.GetAttribColorResource(this.Context, Resource.Attribute.deliverytracker_refresher_color));
            mSwipe.SetProgressBackgroundColorSchemeResource(ThemeHandler.GetAttribColorResource(this.Context, Resource.Attribute.refresher_bg));

            mSwipe.Refresh += Swipe_Refresh;
            mRecyclerView.SetLayoutManager(mLayoutManager);
            mRecyclerView.NestedScrollingEnabled = false;

            // The parent activity is cast to the type used on each form factor; a mismatch throws
            // InvalidCastException.
            if (!App.IsTablet(this.Context, null))
            {
                mAdapter = new DetailListRecyclerAdapter(deliver.estadosByDate,
                             mRecyclerView, view.Context, (PackageDetailActivity)parentActivity);
            }
            else
            {
                mAdapter = new DetailListRecyclerAdapter(deliver.estadosByDate,
                             mRecyclerView, view.Context, (MainActivity)parentActivity);
            }

            mRecyclerView.SetAdapter(mAdapter);
            // Shows either the list or the empty-state panel, never both; the same toggle follows
            // every adapter update below.
            mRecyclerView.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Gone : ViewStates.Visible;
            mTxtEmpty.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Visible : ViewStates.Gone;

            // Subscribed only after mAdapter exists, because the handler hands new events to it.
            deliver.PropertyChanged += InitPropertyChanged;

            return view;
        }


        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // With the adapter cleared, InitPropertyChanged and SetFilters return early once the
            // view is gone.
            mAdapter = null;
            if (mSwipe != null)
                mSwipe.Refresh -= Swipe_Refresh;
            if (deliver != null)
                deliver.PropertyChanged -= InitPropertyChanged;
        }

        public async Task UpdateDeliver()
        {
            // Sets the spinner itself so a refresh started from code shows it just like a pull
            // does.
            mSwipe.Refreshing = true;
            await deliver.Update(false, false);
            mSwipe.Refreshing = false;
        }


        private async void Swipe_Refresh(object sender, EventArgs e)
        {
            await UpdateDeliver();
        }

        private void InitPropertyChanged(object o, PropertyChangedEventArgs e)
        {
            // Only the "estados" property triggers a reload; other property names are ignored.
            if (e.PropertyName == "estados")
            {
                if (mAdapter == null)
                    return;
                mAdapter.RefreshEvents(deliver.estadosByDate);
                mRecyclerView.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Gone : ViewStates.Visible;
                mTxtEmpty.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Reloads through UpdateList rather than RefreshEvents; does nothing before OnCreateView
        /// or after OnDestroyView.
        /// </summary>
        public void SetFilters()
        {
            if (mAdapter == null)
                return;
            mAdapter.UpdateList(deliver.estadosByDate);
            mRecyclerView.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Gone : ViewStates.Visible;
            mTxtEmpty.Visibility = mAdapter.ItemCount == 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }


    /// <summary>
    /// Layout com swipe refresh permitindo scroll interno
    /// </summary>
    public class SwipeRefreshLayoutCustom : SwipeRefreshLayout
    {
        private NestedScrollView nested;

        /// <summary>
        /// The (Context, IAttributeSet) constructor is the one layout inflation calls, so the view
        /// can be declared in XML.
        /// </summary>
        public SwipeRefreshLayoutCustom(Context context, IAttributeSet attributes) : base(context, attributes)
        {

        }

        public void SetView(NestedScrollView nested)
        {
            this.nested = nested;
        }
        /// <summary>
        /// True means the content can still scroll up, so the pull is not taken as a refresh; with
        /// no view set, refresh by pull is blocked. Example: ScrollY 120 gives true and the gesture
        /// scrolls, ScrollY 0 gives false and a refresh starts.
        /// </summary>
        public override bool CanChildScrollUp()
        {
            if (nested == null)
                return true;
            return nested.ScrollY != 0;
        }
    }

}
