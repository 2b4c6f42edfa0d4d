/*
 * Binds a list of log entries to rows inflated from row_btlog_view, each holder keeping its date
 * and text views found once when the row is made.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Packages_Tracker
{
    /// <summary>
    /// The background log entries, each row showing its date and text.
    /// </summary>
    public class SettingsListBTLogRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Kept by reference, so the owner's later changes show only after the adapter is notified.
        /// </summary>
        private List<ClaseBTLog> mListLogs;

        public override int ItemCount => mListLogs.Count;

        public SettingsListBTLogRecyclerAdapter(List<ClaseBTLog> listLogs, RecyclerView recyclerView, Activity activity, SettingsBTLogFragment fragment)
        {
            mListLogs = listLogs;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Every holder comes from OnCreateViewHolder below, so the cast holds; any other
            // holder would give null here.
            var logHolder = holder as SettingsListBTLogView;
            logHolder.mTxtDate.Text = mListLogs[position].date;
            logHolder.mTxtText.Text = mListLogs[position].text;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself; passing parent
            // still applies its layout parameters.
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_btlog_view, parent, false);

            return new SettingsListBTLogView(v)
            {
                mTxtDate = v.FindViewById<TextView>(Resource.Id.txtBTLogDate),
                mTxtText = v.FindViewById<TextView>(Resource.Id.txtBTLogText)
            };
        }
    }

    public class SettingsListBTLogView : RecyclerView.ViewHolder
    {
        public TextView mTxtDate { get; set; }
        public TextView mTxtText { get; set; }

        public SettingsListBTLogView(View view) : base(view)
        {
        }
    }
}
