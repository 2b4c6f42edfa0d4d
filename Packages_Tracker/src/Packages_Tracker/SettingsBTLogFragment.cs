/*
 * Lists the stored BT log entries from ClaseDB in a RecyclerView and offers a button that deletes
 * them all and leaves the screen. ClaseBTLog is the entry type: a date string and a text string.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Classes;

namespace Packages_Tracker
{
    public class SettingsBTLogFragment : AndroidX.Fragment.App.Fragment
    {
        private List<ClaseBTLog> listLogs;

        private SettingsListBTLogRecyclerAdapter mAdapter;
        private RecyclerView mRecyclerView;

        private Button mBtnClearBTLog;

        public SettingsBTLogFragment()
        {
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.settingsbtloglayout, container, false);

            // Loaded once per view creation; later database changes show only after the view is
            // rebuilt.
            listLogs = ClaseDB.GetAllBTLog();

            mBtnClearBTLog = view.FindViewById<Button>(Resource.Id.btnClearBTLog);

            mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rcViewBTLog);
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            mAdapter = new SettingsListBTLogRecyclerAdapter(listLogs, mRecyclerView, Activity, this);
            mRecyclerView.SetAdapter(mAdapter);

            // Deletes every entry, then leaves the screen through the back action rather than
            // refreshing the adapter.
            mBtnClearBTLog.Click += (o, e) =>
            {
                ClaseDB.DeleteAllBTLog();
                Activity.OnBackPressed();
            };

            return view;
        }
    }
    /// <summary>
    /// Both values are kept exactly as given; the date is not parsed.
    /// </summary>
    public class ClaseBTLog
    {
        public string date { get; set; }
        public string text { get; set; }

        public ClaseBTLog(string date, string text)
        {
            this.date = date;
            this.text = text;
        }
    }
}
