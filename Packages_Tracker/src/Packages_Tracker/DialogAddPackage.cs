/*
 * Shows a carrier's tracking number and asks only for the extra data that carrier needs, read from
 * its need* flags. Edits stay in the dialog's views and codeCountry until OK, which copies them
 * all into deliver and passes it back through the row's SetDeliver. Cancel only dismisses, so
 * deliver is left as it was. When a country is needed, a searchable country list is shown, and its
 * taps come back through OnItemClick to SetCountry.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// Asks for the data a chosen carrier needs (its need* flags): country, postal code, phone,
    /// name initial, house number. OK hands the carrier back to its row through SetDeliver.
    /// </summary>
    public class DialogAddPackage : DialogFragment, ClickListener
    {
        AddPackageActivity mActivity;
        AddProviderView mHolder;
        ClaseDeliverParser deliver;
        /// <summary>
        /// Holds the country picked so far. It reaches deliver only in OkClicked, so Cancel keeps
        /// the old country.
        /// </summary>
        string codeCountry;

        FilteredClaseCountryCollection listCountries;
        AddListCountryRecyclerAdapter mAdapterCountries;
        TextView mTxtCountry;
        EditText mTxtCodPostal, mTxtPhone, mTxtNameInitial, mTxtHouseNumber;

        public DialogAddPackage(AddPackageActivity activity, AddProviderView holder)
        {
            mActivity = activity;
            mHolder = holder;
            deliver = holder.deliver;
            codeCountry = deliver.codeCountry;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = mActivity.LayoutInflater.Inflate(Resource.Layout.dialog_add_package, null);
            view.FindViewById<TextView>(Resource.Id.txtDialogAddProvider).Text = deliver.nombreProv;
            view.FindViewById<TextView>(Resource.Id.txtDialogAddNumSeg).Text = deliver.numSeguimiento;

            mTxtCountry = view.FindViewById<TextView>(Resource.Id.txtDialogAddCountry);
            mTxtCodPostal = view.FindViewById<EditText>(Resource.Id.txtDialogAddCodPostal);
            mTxtPhone = view.FindViewById<EditText>(Resource.Id.txtDialogAddPhone);
            mTxtNameInitial = view.FindViewById<EditText>(Resource.Id.txtDialogAddNameInitial);
            mTxtHouseNumber = view.FindViewById<EditText>(Resource.Id.txtDialogAddHouseNumber);

            // Every field is filled, even ones hidden below, because OkClicked reads all of them
            // back. A hidden field therefore writes deliver's old value back trimmed, and a null
            // value comes back as "".
            mTxtCodPostal.Text = deliver.codPostal ?? "";
            mTxtPhone.Text = deliver.phoneNumber ?? "";
            mTxtNameInitial.Text = deliver.nameInitial ?? "";
            mTxtHouseNumber.Text = deliver.houseNumber ?? "";
            mTxtPhone.Visibility = deliver.needPhoneNumber ? ViewStates.Visible : ViewStates.Gone;
            mTxtNameInitial.Visibility = deliver.needNameInitial ? ViewStates.Visible : ViewStates.Gone;
            mTxtHouseNumber.Visibility = deliver.needHouseNumber ? ViewStates.Visible : ViewStates.Gone;

            view.FindViewById<LinearLayout>(Resource.Id.layDialogAddCountry).Visibility = deliver.needCountry ? ViewStates.Visible : ViewStates.Gone;
            // listCountries is only built here. Without needCountry it stays null, and SetCountry
            // then shows an empty country name.
            if (deliver.needCountry)
            {
                listCountries = new FilteredClaseCountryCollection();
                RecyclerView rvCountries = view.FindViewById<RecyclerView>(Resource.Id.rvListCountries);
                rvCountries.SetLayoutManager(new LinearLayoutManager(mActivity));
                mAdapterCountries = new AddListCountryRecyclerAdapter(listCountries, rvCountries, mActivity);
                rvCountries.SetAdapter(mAdapterCountries);
                // The dialog is the ClickListener, so a tap on a country row ends in OnItemClick
                // with that row's adapter position.
                rvCountries.AddOnItemTouchListener(new DetailListItemClickListener(mActivity, rvCountries, this));

                EditText txtSearch = view.FindViewById<EditText>(Resource.Id.txtDialogAddCountrySearch);
                // Each edit filters the full list again and swaps it into the adapter, so adapter
                // positions then point into the filtered list.
                txtSearch.AfterTextChanged += (o, e) => mAdapterCountries.UpdateList(listCountries.Filter(txtSearch.Text));
            }
            // This must run after the views are found, since it writes mTxtCountry. It is also the
            // only place the postal-code field gets its visibility.
            SetCountry(codeCountry);

            return new AlertDialog.Builder(mActivity)
                .SetPositiveButton(mActivity.Resources.GetString(Resource.String.ok), OkClicked)
                .SetNegativeButton(mActivity.Resources.GetString(Resource.String.cancel), (s, e) => Dismiss())
                .SetView(view)
                .Create();
        }

        /// <summary>Some carriers need the postal code only for some countries.</summary>
        private void SetCountry(string code)
        {
            codeCountry = code;
            mTxtCountry.Text = listCountries?.GetItem(code)?.name ?? "";
            // A null code is checked as "".
            mTxtCodPostal.Visibility = deliver.IsNeededCodePostalForCountry(code ?? "") ? ViewStates.Visible : ViewStates.Gone;
        }

        public void OnItemClick(View view, int position)
        {
            // A position of -1 means the touched row had no adapter position. Since the item comes
            // from the adapter, a search leaving two countries makes position 1 pick the second of
            // those.
            if (position >= 0)
                SetCountry(((ClaseCountry)mAdapterCountries.GetItem(position)).code);
        }

        public void OnLongItemClick(View view, int position)
        {
        }

        private void OkClicked(object sender, DialogClickEventArgs args)
        {
            // No chosen country is stored as "".
            deliver.codeCountry = codeCountry ?? "";
            deliver.codPostal = mTxtCodPostal.Text?.Trim();
            deliver.phoneNumber = mTxtPhone.Text?.Trim();
            deliver.nameInitial = mTxtNameInitial.Text?.Trim();
            deliver.houseNumber = mTxtHouseNumber.Text?.Trim();
            mHolder.SetDeliver(deliver);
            Dismiss();
        }
    }
}
