/*
 * Shows every stored package in a list dialog, for choosing the one a single-package widget
 * displays. The list reuses the package recycler adapter over a fresh collection. A tap passes the
 * package's id, name, tracking number and carrier icon to the configuration activity, then closes
 * the dialog.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Dialog;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The single-package widget's package picker: a tap on a package hands it to the
    /// configuration screen through SetWidgetPackage and closes the dialog.
    /// </summary>
    public class DialogListPackages : DialogFragment, ClickListener
    {
        WidgetPackageConfigActivity mWidgetPackageConfigActivity;
        DialogListPackageRecyclerAdapter mAdapter;

        public DialogListPackages(WidgetPackageConfigActivity activity)
        {
            mWidgetPackageConfigActivity = activity;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_list_packages, null);
            RecyclerView mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvDialogListPackages);
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

            // Every stored package is offered, whatever the main list's filter shows.
            FilteredClaseDeliverCollection delivers = new FilteredClaseDeliverCollection();
            // Neither saved nor marked for sync: this collection exists only to feed the list.
            delivers.Init(IO.LoadDataDelivers(), false, false);
            mAdapter = new DialogListPackageRecyclerAdapter(delivers, mRecyclerView, Activity, false);
            mRecyclerView.SetAdapter(mAdapter);
            mRecyclerView.AddOnItemTouchListener(new DetailListItemClickListener(Activity, mRecyclerView, this));

            var layoutBuilder = new MaterialAlertDialogBuilder(Activity)
                .SetTitle(Activity.Resources.GetString(Resource.String.WidgetPackageLabel))
                .SetNegativeButton(Activity.Resources.GetString(Resource.String.cancel), (o, e) => Dismiss());
            layoutBuilder.SetView(view);
            return layoutBuilder.Create();
        }

        public void OnItemClick(View view, int position)
        {
            // A tap outside any row gives a negative position and is ignored.
            if (position < 0)
                return;
            ClaseDeliverTracker deliver = (ClaseDeliverTracker)mAdapter.GetItem(position);
            // Looks up the carrier's small image by its drawable name; Android returns 0 when no
            // drawable has that name, and that 0 is passed on unchanged.
            int resourceProv = Activity.Resources.GetIdentifier(deliver.pathImageSmall, "drawable", Activity.PackageName);
            mWidgetPackageConfigActivity.SetWidgetPackage(deliver.id, deliver.nombre, deliver.numSeguimiento, resourceProv);
            Dismiss();
        }

        public void OnLongItemClick(View view, int position) { }
    }
}
