/*
 * Builds the filter picker: five fixed state filters, then one row per carrier found among the
 * stored packages, and lets the user mark one with a tap. The selection lives in the adapter's
 * mSelectedItem. OK reads it and passes the row index itself as the filter number, with the
 * carrier's names for carrier rows, to whichever activity opened the dialog. The constructor that
 * ran decides which one: only one of the two activity fields is set.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Dialog;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The filter picker of the list widget and of the main list: the state filters (0 to
    /// App.maxElementsFilter - 1) and then the carriers of the stored packages. OK hands the choice
    /// to SetWidgetFilter or SetFilter; a carrier is filter App.maxElementsFilter or above.
    /// </summary>
    public class DialogListFilters : DialogFragment, ClickListener
    {
        WidgetListConfigActivity mWidgetListConfigActivity;
        MainActivity mMainActivity;
        DialogListFiltersRecyclerAdapter mAdapter;

        public DialogListFilters(WidgetListConfigActivity activity)
        {
            mWidgetListConfigActivity = activity;
        }

        public DialogListFilters(MainActivity activity)
        {
            mMainActivity = activity;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_list_filters, null);
            RecyclerView mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvDialogListFilters);
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

            var res = Activity.Resources;
            // In the order of the state filters' values (ClaseTrackersList.FILTER_*).
            List<ClaseFilter> filters = new List<ClaseFilter>
            {
                new ClaseFilter(res.GetString(Resource.String.MenuVerTodos), Resource.Drawable.trackers_package_all),
                new ClaseFilter(res.GetString(Resource.String.MenuVerEntregados), Resource.Drawable.trackers_package_delivered),
                new ClaseFilter(res.GetString(Resource.String.MenuVerNoEntregados), Resource.Drawable.trackers_package),
                new ClaseFilter(res.GetString(Resource.String.MenuVerPendientes), Resource.Drawable.state_waiting),
                new ClaseFilter(res.GetString(Resource.String.str_Archived_deliver), Resource.Drawable.trackers_package_error),
            };
            // Groups every tracker of every package by carrier class name, so two packages with
            // the same carrier give one row. The first tracker of each group supplies the display
            // name and colours, and rows are sorted by display name.
            foreach (ClaseDeliverParser parser in IO.LoadDataDelivers().SelectMany(d => d.DeliverTracker)
                .GroupBy(p => p.nombreProvFix).Select(g => g.First()).OrderBy(p => p.nombreProv))
            {
                filters.Add(new ClaseFilter(parser.nombreProv, parser.nombreProvFix,
                    Converters.GetColorFromString(parser.providerColorBackground), Converters.GetColorFromString(parser.providerColorForeground)));
            }

            mAdapter = new DialogListFiltersRecyclerAdapter(filters, Activity);
            mRecyclerView.SetAdapter(mAdapter);
            // Taps arrive through this listener and end in OnItemClick below.
            mRecyclerView.AddOnItemTouchListener(new DetailListItemClickListener(Activity, mRecyclerView, this));

            var layoutBuilder = new MaterialAlertDialogBuilder(Activity)
                .SetPositiveButton(res.GetString(Resource.String.ok), OkClicked)
                .SetNegativeButton(res.GetString(Resource.String.cancel), (o, e) => Dismiss());
            layoutBuilder.SetView(view);
            return layoutBuilder.Create();
        }

        public void OnItemClick(View view, int position)
        {
            // A negative position means the touch hit no row, so the current selection is kept.
            if (position < 0)
                return;
            mAdapter.mSelectedItem = position;
            // The whole list is rebound so the old row's radio button clears as the new one is
            // checked.
            mAdapter.NotifyDataSetChanged();
        }

        public void OnLongItemClick(View view, int position) { }

        /// <summary>With nothing chosen the configuration keeps its filter.</summary>
        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            int selected = mAdapter.mSelectedItem;
            if (selected >= 0)
            {
                ClaseFilter filter = mAdapter.mItems[selected];
                // State rows send empty strings; only carrier rows carry the name and class name
                // the filter matches on. Example: choosing the second carrier row after the five
                // state rows sends 6 and that carrier's names.
                string text = filter.isProvider ? filter.text : "", provFix = filter.isProvider ? filter.provFix : "";
                // mMainActivity is set only by the MainActivity constructor, so null here means
                // the widget configuration opened the dialog.
                if (mMainActivity != null)
                    mMainActivity.SetFilter(selected, text, provFix);
                else
                    mWidgetListConfigActivity.SetWidgetFilter(selected, text, provFix);
            }
            Dismiss();
        }
    }
}
