/*
 * Settings screen for the courier list: it binds two app-wide preferences to a switch and a
 * dropdown, and lists the couriers in a recycler view with a check box per row and a select-all
 * box. Row toggles come back from the adapter through SetChecked, and select-all is handled here.
 * Each change updates the provider collection, the adapter and the selected-count label, and on
 * tablets also the count shown by the host SettingsActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.MaterialSwitch;
using Google.Android.Material.TextField;
using Classes;

namespace Packages_Tracker
{
public class SettingsProviderFragment : Fragment
{
/// <summary>
/// Stays null unless the host activity is exactly SettingsActivity, so tablet count updates are
/// skipped otherwise.
/// </summary>
SettingsActivity settingsActivity;

FilteredClaseDeliversDBCollection listProviders;
SettingsListProviderRecyclerAdapter mAdapter;
RecyclerView mRecyclerView;
TextView mTxtAllProviders;
CheckBox mChkAllProviders;

public SettingsProviderFragment(): base()
{
}

public override void OnAttach(Context context)
{
    base.OnAttach(context);

    // The exact type comparison excludes subclasses of SettingsActivity.
    if ((settingsActivity == null) && (Activity.GetType() == typeof(SettingsActivity)))
    {
        settingsActivity = (SettingsActivity)Activity;
    }
}

public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
{
    // Inflate the layout for this fragment
    var view = inflater.Inflate(Resource.Layout.settingsprovider, container, false);

    ((MaterialSwitch)view.FindViewById(Resource.Id.chkAddNewProvidersNewVersion)).Checked = App.settings.includeNewProvidersNewVersion;
    ((MaterialSwitch)view.FindViewById(Resource.Id.chkAddNewProvidersNewVersion)).Click += delegate
    {
        // Click fires after the switch has toggled, so Checked already holds the new value to
        // store.
        App.settings.includeNewProvidersNewVersion = ((MaterialSwitch)view.FindViewById(Resource.Id.chkAddNewProvidersNewVersion)).Checked;
    };

    // Source for the counts and the select-all state; the adapter gets its own collection from the
    // same query.
    listProviders = new FilteredClaseDeliversDBCollection(ClaseTrackersList.ListTrackersDB(false, true), false);

    // Dropdown list
    TextInputLayout txtLayout = view.FindViewById<TextInputLayout>(Resource.Id.txtInputShowMostUsedCouriers);
    List<string> valoresList = new List<string>();
    valoresList.Add(Resources.GetString(Resource.String.txt_show_all_couriers));
    valoresList.Add(Resources.GetString(Resource.String.txt_sort_most_used_couriers));
    var edit = (txtLayout.EditText as MaterialAutoCompleteTextView);
    edit.SetSimpleItems(valoresList.ToArray());
    // Index 0 means show all couriers and index 1 means sort by most used, matching the order of
    // valoresList.
    edit.SetText(valoresList[App.settings.showSortMostUsedCouriers ? 1 : 0], false);
    edit.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
    {
        // Position 0 converts to false and 1 to true, the reverse of the index choice above.
        App.settings.showSortMostUsedCouriers = Convert.ToBoolean(e.Position);
    };

    mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvwSettingsDeliverList);
    mRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
    mAdapter = new SettingsListProviderRecyclerAdapter(new FilteredClaseDeliversDBCollection(ClaseTrackersList.ListTrackersDB(false, true), false), mRecyclerView, Activity, this);
    mRecyclerView.SetAdapter(mAdapter);

    TextView mTxtTitle = view.FindViewById<TextView>(Resource.Id.txtProviderListTitle);
    mTxtAllProviders = view.FindViewById<TextView>(Resource.Id.txtNumSelectedProviders);
    mChkAllProviders = view.FindViewById<CheckBox>(Resource.Id.chkAllProvidersSettings);

    // Must run after the label and check box are found, since it writes to both.
    ChangeNumSelProv();

    mChkAllProviders.Checked = listProviders.IsSelectAll();
    mChkAllProviders.Click += delegate
    {
        // Checked already reflects the new state here, so unchecked means clear every selection.
        if (!mChkAllProviders.Checked)
        {
            this.listProviders.UnSelectAll();
            // The adapter holds a separate collection, so it is updated too.
            mAdapter.UpdateAllList(false);
        }
        else
        {
            this.listProviders.SelectAll();
            mAdapter.UpdateAllList(true);
        }

        ChangeNumSelProv();
        // Update the Number of Providers on the Settings Activity
        UpdateNumProvidersTextOnSettingsActivity();
    };

    return view;
}

public void ChangeNumSelProv()
{
    // Worked case: 3 selected gives "3 " plus the male string, 1 uses the usual string and 0 shows
    // only the zero string.
    int numSel = listProviders.CountSelected();
    this.mChkAllProviders.Checked = listProviders.IsSelectAll();

    // Polish places the label before the number, other languages after it.
    if (App.currentCulture.Contains("pl"))      // Polish version
    {
        this.mTxtAllProviders.Text = (numSel > 0) ? (numSel == 1) ? Resources.GetString(Resource.String.num_selected_provider_usual) + " " + numSel.ToString() : Resources.GetString(Resource.String.num_selected_provider_male) + " " + numSel.ToString() : Resources.GetString(Resource.String.num_selected_provider_zero);
    }
    else
    {
        this.mTxtAllProviders.Text = (numSel > 0) ? (numSel == 1) ? numSel.ToString() + " " + Resources.GetString(Resource.String.num_selected_provider_usual) : numSel.ToString() + " " + Resources.GetString(Resource.String.num_selected_provider_male) : Resources.GetString(Resource.String.num_selected_provider_zero);
    }
}

public void SetChecked(int position, bool showInList)
{
    // Position indexes listProviders, which must follow the adapter's row order for the right
    // courier to change.
    ClaseDeliverDB favProv = listProviders[position] as ClaseDeliverDB;
    favProv.Visible = showInList;
    // Saves the visibility under the courier's fixed name so it persists beyond this screen.
    ClaseDB.UpdateDeliverSettings(favProv.NombreProvFix, showInList);
    mAdapter.UpdateOnlyList(position, showInList);
    ChangeNumSelProv();
    // Update the Number of Providers on the Settings Activity
    UpdateNumProvidersTextOnSettingsActivity();
}

private void UpdateNumProvidersTextOnSettingsActivity()
{
    // Only tablets show the count on the activity, and only when that activity was captured in
    // OnAttach.
    if ((App.IsTablet(this.Context, null)) && (settingsActivity != null))
    {
        settingsActivity.SetNumProvidersText();
    }
}

}
}
