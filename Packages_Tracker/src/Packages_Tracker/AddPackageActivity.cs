/*
 * Two lists drive the screen. mRvListProviders shows candidate carriers, which RefreshProviders
 * rebuilds whenever the number or search field changes. mRvAddProviders shows the carriers already
 * chosen, and its adapter hands that list back into listDelivers. A tap on a candidate reaches
 * OnItemClick through DetailListItemClickListener: it builds a parser with the number, appends it
 * to the chosen list and moves the next queued number into the field. SavePackage then checks
 * listDelivers, names every parser and hands a ClaseDeliverTracker to the main collection or the
 * store, returning its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Classes;
using Google.Android.Material.FloatingActionButton;

namespace Packages_Tracker
{
    /// <summary>
    /// Adds a package. The number typed is offered the shown carriers that detection fits (or,
    /// with a search text, the shown carriers of that name); a tapped carrier joins the package
    /// with the number and asks for the data it needs. Save stores the package with its carriers.
    /// Numbers handed over in the "numSeguimiento" extra (the clipboard) come to the field in turn.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.FullUser)]
    public class AddPackageActivity : AppCompatActivity, ClickListener
    {
        TextView mToolbarText;
        EditText mTxtAddName, mTxtAddNumSeg, mTxtSearchProvider;
        RecyclerView mRvAddProviders, mRvListProviders;
        FloatingActionButton mBtnAdd;

        AddProviderRecyclerAdapter mAdapterAddProviders;
        AddListProviderRecyclerAdapter mAdapterListProviders;
        /// <summary>
        /// Both the name search and the number detection draw only from this collection, so a
        /// detected carrier that is not shown is never offered.
        /// </summary>
        FilteredClaseDeliversDBCollection listProviders;
        /// <summary>
        /// SavePackage and OnItemClick read its count, so it must match the chosen rows; SetList
        /// keeps it in step with the adapter.
        /// </summary>
        List<ClaseDeliverHolder> listDelivers = new List<ClaseDeliverHolder>();
        /// <summary>
        /// Numbers are taken one per added carrier, so each waits in the field until a carrier is
        /// tapped for it.
        /// </summary>
        Queue<string> pendingNumbers = new Queue<string>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            ClaseRestore.RestoreData(this, savedInstanceState);

            // The theme is applied before SetContentView so the inflated layout uses it.
            ThemeHandler.SetActivityTheme(this);

            SetContentView(Resource.Layout.content_add_package);

            SetSupportActionBar(FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            mToolbarText = FindViewById<TextView>(Resource.Id.toolbar_text);
            mToolbarText.Text = Resources.GetString(Resource.String.add_package_title);

            mTxtAddName = FindViewById<EditText>(Resource.Id.txtAddName);
            mTxtAddNumSeg = FindViewById<EditText>(Resource.Id.txtAddNumSeg);
            mTxtSearchProvider = FindViewById<EditText>(Resource.Id.txtSearchProvider);
            mRvAddProviders = FindViewById<RecyclerView>(Resource.Id.rvAddProviders);
            mRvListProviders = FindViewById<RecyclerView>(Resource.Id.rvListProviders);
            mBtnAdd = FindViewById<FloatingActionButton>(Resource.Id.btnAdd);

            // Only the carriers the settings show are offered.
            listProviders = new FilteredClaseDeliversDBCollection(ClaseTrackersList.ListTrackersDB(true, true), App.settings.showSortMostUsedCouriers);

            mRvAddProviders.SetLayoutManager(new LinearLayoutManager(this));
            mAdapterAddProviders = new AddProviderRecyclerAdapter(listDelivers, mRvAddProviders, this, this);
            mRvAddProviders.SetAdapter(mAdapterAddProviders);

            mRvListProviders.SetLayoutManager(new LinearLayoutManager(this));
            // The candidates start empty; RefreshProviders replaces them as soon as a field
            // changes.
            mAdapterListProviders = new AddListProviderRecyclerAdapter(new List<ClaseDeliverDB>(), mRvListProviders, this);
            mRvListProviders.SetAdapter(mAdapterListProviders);
            // Long presses do nothing, since OnLongItemClick is empty.
            mRvListProviders.AddOnItemTouchListener(new DetailListItemClickListener(this, mRvListProviders, this));

            // Text set from code also fires these handlers, so clearing the search or loading a
            // queued number rebuilds the candidates too.
            mTxtAddNumSeg.AfterTextChanged += (o, e) => RefreshProviders();
            mTxtSearchProvider.AfterTextChanged += (o, e) => RefreshProviders();
            mBtnAdd.Click += (o, e) => SavePackage();

            // A missing Intent or extra gives an empty array, so nothing is queued.
            foreach (string num in Intent?.GetStringArrayExtra("numSeguimiento") ?? new string[0])
                pendingNumbers.Enqueue(num.Trim());
            // This must follow the adapter setup, because setting the text fires RefreshProviders,
            // which uses mAdapterListProviders. With an empty queue the field is set to "" and the
            // candidate list stays empty.
            NextPendingNumber();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home closes without calling SetResult, so the caller gets no package id.
            if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>The adapter hands back its new list after every add or remove.</summary>
        public void SetList(List<ClaseDeliverHolder> list)
        {
            listDelivers = list;
        }

        private void NextPendingNumber()
        {
            // An empty queue clears the field, leaving it blank for a number the user types.
            mTxtAddNumSeg.Text = pendingNumbers.Count > 0 ? pendingNumbers.Dequeue() : "";
        }

        private void RefreshProviders()
        {
            string number = mTxtAddNumSeg.Text?.Trim() ?? "";
            List<ClaseDeliverDB> list;

            // A search text takes precedence, and the number is then ignored for choosing
            // candidates.
            if (!string.IsNullOrWhiteSpace(mTxtSearchProvider.Text))
                list = listProviders.Filter(mTxtSearchProvider.Text);
            else if (number.Length == 0)
                list = new List<ClaseDeliverDB>();
            else
            {
                // Detected carriers are matched by NombreProvFix, and the set drops duplicates. If
                // detection returns two carriers but only one is shown, only that one is offered.
                var detected = new ClaseDeliverAuto().GetAutoParsersDB(number).Select(p => p.NombreProvFix).ToHashSet();
                // The order follows listProviders, so the most-used sorting from the settings is
                // kept.
                list = listProviders.Where(p => detected.Contains(p.NombreProvFix)).ToList();
            }

            mAdapterListProviders.RefreshProviders(list);
        }

        /// <summary>A tapped carrier joins the package with the number in the field.</summary>
        public void OnItemClick(View view, int position)
        {
            // A negative position names no row, so the tap is dropped.
            if (position < 0)
                return;

            // The number is read now, before NextPendingNumber replaces the field's text.
            string number = mTxtAddNumSeg.Text?.Trim();
            if (string.IsNullOrEmpty(number))
            {
                ShowMessage(Resources.GetString(Resource.String.add_package_empty_number));
                return;
            }

            ClaseDeliverDB provider = (ClaseDeliverDB)mAdapterListProviders.GetItem(position);
            ClaseDeliverParser deliver = ClaseTrackersList.GetItem(provider.NombreProvFix);
            // Gives the carrier its id, so the list's diff tells the rows apart.
            deliver.InsertData(mTxtAddName.Text?.Trim(), number, "", DateTime.MinValue, "", "", "", "", null, null, null);
            // The new holder goes to the end of the list, which is why the dialog below looks it
            // up at listDelivers.Count - 1.
            mAdapterAddProviders.AddItem(new ClaseDeliverHolder(deliver));

            mTxtSearchProvider.Text = "";
            NextPendingNumber();

            // The dialog opens only when that last row already has a view holder of type
            // AddProviderView. Otherwise no dialog is shown here, and SavePackage still refuses
            // the package while a needed field is empty.
            if (NeedsData(deliver) && mRvAddProviders.FindViewHolderForAdapterPosition(listDelivers.Count - 1) is AddProviderView holder)
            {
                DialogAddPackage dialogAddPackage = new DialogAddPackage(this, holder);
                dialogAddPackage.Show(SupportFragmentManager, "add_packages");
            }
        }

        public void OnLongItemClick(View view, int position)
        {
        }

        /// <summary>
        /// This decides only whether the dialog opens. IsMissingData, which blocks saving, checks
        /// the postal code through IsNeededCodePostalForCountry with the chosen country rather than
        /// needCodPostal.
        /// </summary>
        private static bool NeedsData(ClaseDeliverParser deliver) =>
            deliver.needCodPostal || deliver.needCountry || deliver.needPhoneNumber || deliver.needNameInitial || deliver.needHouseNumber;

        /// <summary>Whether a field the carrier needs is still empty.</summary>
        private static bool IsMissingData(ClaseDeliverParser deliver) =>
            (deliver.needCountry && string.IsNullOrWhiteSpace(deliver.codeCountry))
            || (deliver.IsNeededCodePostalForCountry(deliver.codeCountry ?? "") && string.IsNullOrWhiteSpace(deliver.codPostal))
            || (deliver.needPhoneNumber && string.IsNullOrWhiteSpace(deliver.phoneNumber))
            || (deliver.needNameInitial && string.IsNullOrWhiteSpace(deliver.nameInitial))
            || (deliver.needHouseNumber && string.IsNullOrWhiteSpace(deliver.houseNumber));

        /// <summary>
        /// Stores the package and its carriers and adds it to the main list; the package name is the
        /// first number when none was typed. Nothing is stored without a carrier or with a needed
        /// field empty.
        /// </summary>
        private void SavePackage()
        {
            if (listDelivers.Count == 0)
            {
                // With no carrier chosen, an empty number field gives the empty-number message; a
                // typed number gives the no-courier message.
                ShowMessage(Resources.GetString(string.IsNullOrWhiteSpace(mTxtAddNumSeg.Text) ? Resource.String.add_package_empty_number : Resource.String.add_package_no_courier));
                return;
            }

            List<ClaseDeliverParser> parsers = listDelivers.Select(h => h.deliver).ToList();
            // Only the first carrier with a gap is reported, named by nombreProv.
            ClaseDeliverParser missing = parsers.FirstOrDefault(IsMissingData);
            if (missing != null)
            {
                ShowMessage(Resources.GetString(Resource.String.add_package_missing_data) + " " + missing.nombreProv);
                return;
            }

            // With no name typed and a first number of "ABC123", the package and each of its
            // carriers are named "ABC123".
            string nombre = string.IsNullOrWhiteSpace(mTxtAddName.Text) ? parsers[0].numSeguimiento : mTxtAddName.Text.Trim();
            foreach (ClaseDeliverParser p in parsers)
            {
                // Each parser's own values are inserted again with only the name replaced, so
                // every carrier carries the package name.
                p.InsertData(nombre, p.numSeguimiento, p.codPostal, p.timeStart, p.codeCountry, p.phoneNumber, p.nameInitial, p.houseNumber,
                    p.userService, p.cultureService, p.orderNumberService);
                ClaseDB.UpdateDeliverSettings(p.nombreProvFix, 1);
            }

            ClaseDeliverTracker deliver = new ClaseDeliverTracker(nombre, parsers);
            // When the main list is loaded, the package goes through its collection; otherwise it
            // goes straight to the store.
            if (App.deliverCollection != null)
                App.deliverCollection.AddPackage(deliver);
            else
                ClaseDB.AddDeliver(deliver);

            Intent data = new Intent(this, typeof(AddPackageActivity));
            // The caller receives the new package's id under "id".
            data.PutExtra("id", deliver.id);
            SetResult(Result.Ok, data);
            Finish();
        }

        private void ShowMessage(string text)
        {
            Toast.MakeText(this, text, ToastLength.Long).Show();
        }
    }
}
