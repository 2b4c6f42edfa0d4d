/*
 * Builds the page's three lists over empty adapters and fills them from the database through
 * RefreshLists, which diffs old against new lists and dispatches only the changes. A connect tap
 * checks the input and the network, then opens the sign-in dialog, whose result returns to
 * GetWebViewResults. That method turns the result into an account record, replaces any record with
 * the same culture and user, turns on the settings flag for the import and refreshes; Logout
 * deletes a record and clears the flag once no account is left. amazonUser carries the typed user
 * from the connect tap to the result, so an Amazon result is stored under the user of the latest
 * sign-in opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Classes;

namespace Packages_Tracker
{
    /// <summary>
    /// The shop accounts (Amazon, eBay) whose orders the app imports at start-up: the connected
    /// accounts with their disconnect buttons, the orders imported so far and the connect buttons.
    /// Connecting opens the shop's sign-in page (DialogServiceWeb), which comes back through
    /// GetWebViewResults; any failure shows the page's error text and goes to the shop's log.
    /// </summary>
    public class SettingsServicesFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// The lists last shown, kept as the old side of each diff in RefreshLists; since they
        /// start empty, the first refresh reports every row as inserted.
        /// </summary>
        private List<DeliversServicesDB> listServices = new List<DeliversServicesDB>();
        private List<ClaseAmazonOrders> listAmazonOrders = new List<ClaseAmazonOrders>();
        private List<ClaseEbayOrders> listEbayOrders = new List<ClaseEbayOrders>();

        private SettingsListServicesRecyclerAdapter mServicesAdapter;
        /// <summary>
        /// These two adapters hold only the order numbers, so the order objects above are kept
        /// apart for diffing.
        /// </summary>
        private SettingsListServiceOrdersRecyclerAdapter mAmazonAdapter, mEbayAdapter;

        private TextView mTxtError;
        private EditText mTxtUser, mTxtCulture;
        private Button mBtnAmazonLogin, mBtnEbayLogin;

        /// <summary>The Amazon user the open sign-in is for.</summary>
        private string amazonUser;

        /// <summary>
        /// Android recreates fragments through a public constructor with no arguments, so this one
        /// has to stay.
        /// </summary>
        public SettingsServicesFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.settingsserviceslayout, container, false);

            mTxtError = view.FindViewById<TextView>(Resource.Id.txtServicesError);
            mTxtUser = view.FindViewById<EditText>(Resource.Id.txtServiceUser);
            mTxtCulture = view.FindViewById<EditText>(Resource.Id.txtServiceCulture);
            mBtnAmazonLogin = view.FindViewById<Button>(Resource.Id.btnServiceAmazonLogin);
            mBtnEbayLogin = view.FindViewById<Button>(Resource.Id.btnServiceEbayLogin);

            // The adapters begin with empty lists of their own; the RefreshLists call at the end
            // of this method fills them.
            mServicesAdapter = new SettingsListServicesRecyclerAdapter(new List<DeliversServicesDB>(), this);
            mAmazonAdapter = new SettingsListServiceOrdersRecyclerAdapter(new List<string>());
            mEbayAdapter = new SettingsListServiceOrdersRecyclerAdapter(new List<string>());
            SetList(view.FindViewById<RecyclerView>(Resource.Id.rcViewServices), mServicesAdapter);
            SetList(view.FindViewById<RecyclerView>(Resource.Id.rcViewAmazonOrders), mAmazonAdapter);
            SetList(view.FindViewById<RecyclerView>(Resource.Id.rcViewEbayOrders), mEbayAdapter);

            // Amazon is signed in on the shop of the culture typed (com, es, de, co.uk...), for the user typed.
            mBtnAmazonLogin.Click += (o, e) =>
            {
                // A blank user is ignored without any message, since the Amazon account is stored
                // under that name.
                if (string.IsNullOrWhiteSpace(mTxtUser.Text))
                    return;
                amazonUser = mTxtUser.Text.Trim();
                // A typed " .co.uk " becomes "co.uk" (trimmed, then leading dots removed); a blank
                // box becomes "com".
                Login(ServicesLogin.Amazon, string.IsNullOrWhiteSpace(mTxtCulture.Text) ? "com" : mTxtCulture.Text.Trim().TrimStart('.'));
            };
            // eBay ignores both boxes: its user is taken from the account data fetched after the
            // sign-in.
            mBtnEbayLogin.Click += (o, e) => Login(ServicesLogin.eBay, ClaseEbayLogin.GetEbayCultureFromLocalCulture());

            RefreshLists();

            return view;
        }

        private void SetList(RecyclerView recyclerView, RecyclerView.Adapter adapter)
        {
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.SetAdapter(adapter);
        }

        /// <summary>Opens the shop's sign-in page; with no network, the error instead.</summary>
        private void Login(ServicesLogin service, string culture)
        {
            // An earlier error is hidden first, so only the current attempt's error can show.
            mTxtError.Visibility = ViewStates.Gone;
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                ShowError(service, Resource.String.service_no_network, "SettingsServicesFragment.Login: no network");
                return;
            }

            DialogServiceWeb dialogWeb = new DialogServiceWeb(this, service, culture);
            dialogWeb.Show(Activity.SupportFragmentManager, "service_web");
        }

        /// <summary>
        /// The end of a sign-in: Amazon's session cookies, or eBay's code (exchanged for the tokens,
        /// and the buyer's name, the account's key). The account is stored, dated now: the start-up
        /// import takes the orders from that day on.
        /// </summary>
        public async void GetWebViewResults(ServicesLogin service, string culture, string result)
        {
            try
            {
                // The "s" pattern writes year first with no zone, so these times sort correctly as
                // text.
                string now = DateTime.UtcNow.ToString("s");
                DeliversServicesDB account = new DeliversServicesDB { Service = service, Culture = culture, LastAccess = now, LastToken = now };

                if (service == ServicesLogin.Amazon)
                {
                    // The Amazon result carries only the cookies, so the user comes from the name
                    // saved at the connect tap.
                    account.User = account.UserName = amazonUser;
                    ClaseAmazonLogin.SetCookies(account, result);
                }
                else
                {
                    EbayTokenResponse token = await ClaseEbayLogin.GetRefreshToken(result);
                    // A null token skips the user call; a null token and a null user both end in
                    // the same error, before anything is stored.
                    EbayUser user = token == null ? null : await ClaseEbayLogin.GetUserData(token.access_token);
                    if (user == null)
                    {
                        ShowError(service, Resource.String.service_connecterror, "SettingsServicesFragment.GetWebViewResults: eBay refused the sign-in");
                        return;
                    }
                    account.User = account.UserName = user.username;
                    account.AccessToken = IO.Encrypt(token.access_token, user.username);
                    account.RefreshToken = IO.Encrypt(token.refresh_token, user.username);
                }

                // Signing in again with the same culture and user replaces the stored account
                // rather than adding a second; the lookup takes the culture first, the delete
                // takes the user first.
                if (ClaseDB.GetService(account.Culture, account.User) != null)
                    ClaseDB.DeleteService(account.User, account.Culture);
                ClaseDB.Add(account);
                // Set only after the record is added, so the flag is never on without a stored
                // account.
                App.settings.serviceLogin = true;
                RefreshLists();
            }
            catch (Exception ex)
            {
                // Every exception, those of the awaited eBay calls included, ends here; from an
                // async void method it would otherwise be raised on the UI thread's context and
                // end the app.
                ShowError(service, Resource.String.service_connecterror, $"SettingsServicesFragment.GetWebViewResults{Environment.NewLine}{ex}");
            }
        }

        /// <summary>Forgets the account; with none left, the start-up import stops.</summary>
        public void Logout(DeliversServicesDB service)
        {
            ClaseDB.DeleteService(service.User, service.Culture);
            if (ClaseDB.IsEmptyServices())
                App.settings.serviceLogin = false;
            RefreshLists();
        }

        /// <summary>Reads the accounts and the imported orders (the parcels of the shops' carriers) again.</summary>
        public void RefreshLists()
        {
            // Imported orders are not stored apart: they are the tracked parcels whose
            // nombreProvFix names one of the shops' own carriers.
            List<ClaseDeliverParser> parsers = ClaseDB.GetAllDelivers().SelectMany(d => d.DeliverTracker).ToList();

            List<DeliversServicesDB> newServices = ClaseDB.GetAllServices();
            // A parcel with no orderNumberService is listed under its tracking number; each parcel
            // gives one row, so two parcels of one order show that order twice.
            List<ClaseAmazonOrders> newAmazonOrders = parsers.Where(p => p.nombreProvFix == nameof(ClaseDeliverAmazonLogistics))
                .Select(p => new ClaseAmazonOrders { AmazonOrder = p.orderNumberService ?? p.numSeguimiento }).ToList();
            List<ClaseEbayOrders> newEbayOrders = parsers.Where(p => p.nombreProvFix == nameof(ClaseDeliverEbay))
                .Select(p => new ClaseEbayOrders { eBayOrder = p.orderNumberService ?? p.numSeguimiento }).ToList();

            // All three diffs are computed before any field changes, because each callback
            // compares the list still in the field with the new one.
            DiffUtil.DiffResult servicesDiff = DiffUtil.CalculateDiff(new NewDeliversServicesDiffCallback(listServices, newServices));
            DiffUtil.DiffResult amazonDiff = DiffUtil.CalculateDiff(new SettingsListAmazonPackagesDiffCallback(listAmazonOrders, newAmazonOrders));
            DiffUtil.DiffResult ebayDiff = DiffUtil.CalculateDiff(new SettingsListEbayPackagesDiffCallback(listEbayOrders, newEbayOrders));

            listServices = newServices;
            listAmazonOrders = newAmazonOrders;
            listEbayOrders = newEbayOrders;
            // The adapters get the new data before the updates are dispatched, so the counts and
            // rows they give after each notification match the diff.
            mServicesAdapter.mListServices = newServices;
            mAmazonAdapter.mListOrders = newAmazonOrders.Select(o => o.AmazonOrder).ToList();
            mEbayAdapter.mListOrders = newEbayOrders.Select(o => o.eBayOrder).ToList();

            servicesDiff.DispatchUpdatesTo(mServicesAdapter);
            amazonDiff.DispatchUpdatesTo(mAmazonAdapter);
            ebayDiff.DispatchUpdatesTo(mEbayAdapter);
        }

        private void ShowError(ServicesLogin service, int resId, string log)
        {
            // Every service other than eBay is logged under Amazon.
            App.AddToLog(service == ServicesLogin.eBay ? App.errorSB.eBay : App.errorSB.Amazon, App.errorType.ERROR, log, true, true);
            mTxtError.Text = Resources.GetString(resId);
            mTxtError.Visibility = ViewStates.Visible;
        }
    }
}
