/*
 * Fetches the backups a sync provider holds and shows them in a dialog, with a spinner until they
 * arrive and an empty-state text when there are none. DialogListBackup builds the view and starts
 * the load. The adapter receives the sorted dates and a callback, and each view holder shows one
 * date. A tap runs the callback, which closes the dialog and then hands the provider and the date
 * to the sync settings fragment for the restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Dialog;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Packages_Tracker
{
    /// <summary>
    /// Lists the backups of a cloud service, newest first. Tapping one closes the dialog and hands
    /// its date to the sync settings, which restore it.
    /// </summary>
    public class DialogListBackup : DialogFragment
    {
        /// <summary>
        /// The provider is both the source of the list and what is passed back with the chosen
        /// date, so the restore reads from the same service.
        /// </summary>
        SyncProvider mSyncProvider;
        SettingsSyncFragment mFragment;

        RecyclerView mListBackup;
        ProgressBar mProgressListBackup;
        TextView mTxtListBackupEmpty;

        public DialogListBackup(SyncProvider syncProvider, SettingsSyncFragment fragment)
        {
            mSyncProvider = syncProvider;
            mFragment = fragment;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_list_backup, null);
            mListBackup = view.FindViewById<RecyclerView>(Resource.Id.listBackup);
            mProgressListBackup = view.FindViewById<ProgressBar>(Resource.Id.progressListBackup);
            mTxtListBackupEmpty = view.FindViewById<TextView>(Resource.Id.txtListBackupEmpty);
            mListBackup.SetLayoutManager(new LinearLayoutManager(Activity));

            // Started before the dialog exists and not awaited; the views it fills are already
            // found above, so its continuation can fill them whenever the list arrives.
            LoadBackups();

            return new MaterialAlertDialogBuilder(Activity)
                .SetTitle(Resource.String.restore_data)
                .SetView(view)
                .SetNegativeButton(Resource.String.cancel, (o, e) => { })
                .Create();
        }

        /// <summary>The dates ("yyyy-MM-dd_HH.mm.ss") sort as text, so the newest comes first.</summary>
        async void LoadBackups()
        {
            List<string> dates = (await ClaseBackupSync.ListBackups(mSyncProvider)).OrderByDescending(d => d).ToList();

            // Runs only after the list is back; an empty result shows the empty text above a blank
            // list.
            mProgressListBackup.Visibility = ViewStates.Gone;
            mTxtListBackupEmpty.Visibility = dates.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            mListBackup.SetAdapter(new DialogListBackupAdapter(dates, date =>
            {
                // The dialog closes first, so the restore starts with the picker already gone.
                Dismiss();
                mFragment.RestoreBackup(mSyncProvider, date);
            }));
        }
    }

    /// <summary>One row per backup date.</summary>
    public class DialogListBackupAdapter : RecyclerView.Adapter
    {
        private readonly List<string> mDates;
        private readonly Action<string> mSelected;

        public DialogListBackupAdapter(List<string> dates, Action<string> selected)
        {
            mDates = dates;
            mSelected = selected;
        }

        public override int ItemCount => mDates.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_backup_view, parent, false);
            var holder = new DialogListBackupView(v);
            // The position is read at click time, not at bind time, so a recycled row passes the
            // date it shows now.
            v.Click += (o, e) => mSelected(mDates[holder.AdapterPosition]);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((DialogListBackupView)holder).mTxtBackupDate.Text = mDates[position];
        }
    }

    public class DialogListBackupView : RecyclerView.ViewHolder
    {
        public TextView mTxtBackupDate { get; set; }

        public DialogListBackupView(View view) : base(view)
        {
            mTxtBackupDate = view.FindViewById<TextView>(Resource.Id.txtBackupDate);
        }
    }
}
