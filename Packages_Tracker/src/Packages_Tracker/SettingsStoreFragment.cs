/*
 * Shows a store screen with three items: removing ads, a "Pro" item that also covers removing ads,
 * and a coffee donation. It shows each item's price and whether it is owned or pending, and runs
 * purchases through the in-app billing plugin. OnCreateView binds the views, sets their first
 * visibility from App.settings, wires the buy buttons and starts GetProductPrices without waiting
 * for it. The purchase methods connect to billing, buy, write the result into App.settings and
 * update the same views, then disconnect in finally. The ownership flags and the pending tokens in
 * App.settings are shared state: the visibility rules read them, and the purchase methods write
 * them.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;
using System;
using System.Text;
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using Plugin.InAppBilling;
using Android.Util;
using Android.Gms.Ads.Identifier;
using Android.Content.Res;

namespace Packages_Tracker
{
    public class SettingsStoreFragment : Fragment
    {
        /// <summary>
        /// Price labels, spinners, buy buttons and "acquired"/"payment pending" panels, kept as
        /// fields so the async price and purchase methods can update them after OnCreateView
        /// returns.
        /// </summary>
        TextView mTxtStoreAdsPrice, mTxtStoreAdsSyncPrice, mTxtStoreCoffeePrice;
        ProgressBar mPrgStoreAds, mPrgStoreAdsSync, mPrgStoreCoffee;
		TextView mTxtStoreAdsSyncAcquired, mTxtStoreAdsSyncPaymentPending, mTxtStoreAdsAcquired, mTxtStoreAdsPaymentPending;
		Button mBtnAdsBuy, mBtnAdsSyncBuy, mBtnCoffeeBuy;
		LinearLayout mBtnAdsSyncAcquired, mBtnAdsAcquired, mBtnAdsSyncPaymentPending, mBtnAdsPaymentPending;
		/// <summary>
		/// Loaded in OnCreateView; ShowDialog calls in every purchase and price path read them, so
		/// those paths need the view to have been created first.
		/// </summary>
		string strPurchaseError, strPurchaseErrorCaption;

        public SettingsStoreFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.content_settings_store, container, false);

			// Read before any handler is wired or GetProductPrices starts, so error dialogs never
			// get an unset caption or message.
			strPurchaseError = this.Resources.GetString(Resource.String.app_purchaseerrormessage);
			strPurchaseErrorCaption = this.Resources.GetString(Resource.String.app_purchaseerrorcaption);

			TextView mTxtStoreBilling = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreBilling);
            TextView mTxtStoreAdsel = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdsel);

            mTxtStoreAdsPrice = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselPrice);
			mTxtStoreAdsAcquired = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselAcquired);
			mTxtStoreAdsPaymentPending = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselPaymentPending);

			TextView mTxtStoreBillingSyncNotes = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselSyncNotes);
            TextView mTxtStoreAdselSync = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselSync);

            mTxtStoreAdsSyncPrice = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselSyncPrice);
			mTxtStoreAdsSyncAcquired = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselSyncAcquired);
			mTxtStoreAdsSyncPaymentPending = view.FindViewById<TextView>(Resource.Id.txtStoreFreeStoreAdselSyncPaymentPending);

			TextView mTxtStoreCoffee = view.FindViewById<TextView>(Resource.Id.txtStoreDonateCoffee);
            TextView mTxtStoreCoffeeInfo = view.FindViewById<TextView>(Resource.Id.txtStoreDonateCoffeeInfo);

            mTxtStoreCoffeePrice = view.FindViewById<TextView>(Resource.Id.txtStoreDonateCoffeePrice);

            mPrgStoreAds = view.FindViewById<ProgressBar>(Resource.Id.prgStoreFreeStoreAdselLoading);
            mPrgStoreAdsSync = view.FindViewById<ProgressBar>(Resource.Id.prgStoreFreeStoreAdselSyncLoading);
            mPrgStoreCoffee = view.FindViewById<ProgressBar>(Resource.Id.prgStoreFreeStoreDonateCoffeLoading);

            mBtnAdsBuy = view.FindViewById<Button>(Resource.Id.btnStoreFreeStoreAdselBuy);
            mBtnAdsSyncBuy = view.FindViewById<Button>(Resource.Id.btnStoreFreeStoreAdselSyncBuy);
            mBtnCoffeeBuy = view.FindViewById<Button>(Resource.Id.btnStoreFreeStoreDonateCoffeeBuy);

			mBtnAdsAcquired = view.FindViewById<LinearLayout>(Resource.Id.btnStoreFreeStoreAdselAcquired);
			mBtnAdsPaymentPending = view.FindViewById<LinearLayout>(Resource.Id.btnStoreFreeStoreAdselPaymentPending);
			mBtnAdsSyncAcquired = view.FindViewById<LinearLayout>(Resource.Id.btnStoreFreeStoreAdselSyncAcquired);
			mBtnAdsSyncPaymentPending = view.FindViewById<LinearLayout>(Resource.Id.btnStoreFreeStoreAdselSyncPaymentPending);

			mTxtStoreAdsPrice.Visibility = App.settings.isLocalEnabled || App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalEnabledPending) || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
			mBtnAdsBuy.Visibility = App.settings.isLocalEnabled || App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalEnabledPending) || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;

			mBtnAdsAcquired.Visibility = App.settings.isLocalEnabled || App.settings.isLocalProEnabled ? ViewStates.Visible : ViewStates.Gone;
			// A pending entry is any non-empty token string, so an empty string means "not
			// pending". The purchase methods clear it with string.Empty.
			mBtnAdsPaymentPending.Visibility = !string.IsNullOrEmpty(App.settings.isLocalEnabledPending) || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Visible : ViewStates.Gone;

            // The Pro row depends only on the Pro flag and the Pro pending token. Owning only the
            // ads item still leaves Pro for sale.
            mTxtStoreAdsSyncPrice.Visibility = App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
            mBtnAdsSyncBuy.Visibility = App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;

            mBtnAdsSyncAcquired.Visibility = App.settings.isLocalProEnabled ? ViewStates.Visible : ViewStates.Gone;
            mBtnAdsSyncPaymentPending.Visibility = !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Visible : ViewStates.Gone;

            // The bool returned by BuyAds and BuyPro is not used here. Errors are reported inside
            // those methods by dialog, not by exception.
            mBtnAdsBuy.Click += async delegate
            {
                await BuyAds();
            };
            mBtnAdsSyncBuy.Click += async delegate
            {
                await BuyPro();
            };
            // The coffee button goes to the external donation page, not to the in-app billing path
            // in BuyCoffee.
            mBtnCoffeeBuy.Click += delegate
            {
                BuyCoffeePayPal();
            };
            // Fire-and-forget: the view is returned at once, and prices fill in as the async
            // billing calls finish. Until then the spinners stay visible.
            GetProductPrices();

			return view;
		}

		protected void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, 0, data);
		}

		/// <summary>
		/// Connects to billing and requests product info for the three IDs in one call. It matches
		/// each returned product by ProductId and writes its localized price into the matching
		/// label. It always disconnects in finally, on success, on a connection failure or after an
		/// exception.
		/// </summary>
		private async void GetProductPrices()
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                string[] productIds = new string[]
                {
                    App.storeAds,
                    App.storeCoffee,
                    App.storePro,
                };

                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    // On a failed connection, the price labels show the connect-error text
                    // instead. The ads and Pro spinners are hidden so the screen does not keep
                    // loading forever.
                    var txtPrice = this.Resources.GetString(Resource.String.app_connecterror);

                    mTxtStoreCoffeePrice.Text = txtPrice;

                    mTxtStoreAdsSyncPrice.Text = txtPrice;
                    // The visibility rule from OnCreateView is applied again, so an owned or
                    // pending item keeps its price hidden even though the label text changed.
                    mTxtStoreAdsSyncPrice.Visibility = App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
                    mPrgStoreAdsSync.Visibility = ViewStates.Gone;

                    mTxtStoreAdsPrice.Text = txtPrice;
                    mTxtStoreAdsPrice.Visibility = App.settings.isLocalEnabled || App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalEnabledPending) || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
                    mPrgStoreAds.Visibility = ViewStates.Gone;
                }
                else
                {
                    var items = await billing.GetProductInfoAsync(ItemType.InAppPurchase, productIds);
                    // A product missing from the result leaves its label text and spinner as they
                    // were. Order in the result does not matter because each item is matched by
                    // ID.
                    foreach (Plugin.InAppBilling.InAppBillingProduct p in items)
                    {
                        if (p.ProductId == App.storeAds)
                        {
                            mTxtStoreAdsPrice.Text = p.LocalizedPrice;
                            mTxtStoreAdsPrice.Visibility = App.settings.isLocalEnabled || App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalEnabledPending) || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
                            mPrgStoreAds.Visibility = ViewStates.Gone;
                        }
                        else if (p.ProductId == App.storePro)
                        {
                            mTxtStoreAdsSyncPrice.Text = p.LocalizedPrice;
                            mTxtStoreAdsSyncPrice.Visibility = App.settings.isLocalProEnabled || !string.IsNullOrEmpty(App.settings.isLocalProEnabledPending) ? ViewStates.Gone : ViewStates.Visible;
                            mPrgStoreAdsSync.Visibility = ViewStates.Gone;
                        }
                        else if (p.ProductId == App.storeCoffee)
                        {
                            // The coffee label only gets text here. Its spinner is not changed in
                            // this method.
                            mTxtStoreCoffeePrice.Text = p.LocalizedPrice;
                        }
                    }               
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // Unlike the purchase methods, these dialogs add the exception message to a fixed
                // prefix, so the raw billing error text reaches the user.
                ShowDialog(strPurchaseErrorCaption, "Check - purchaseInAppBilling: " + purchaseEx.Message);
            }
            catch (Exception ex)
            {
                ShowDialog(strPurchaseErrorCaption, "Check - purchaseError: " + ex.Message);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Buys the coffee item through in-app billing and consumes it, so it can be bought again.
        /// A null result, a state other than Purchased or PaymentPending, or a pending payment ends
        /// without any dialog.
        /// </summary>
        async void BuyCoffee()
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    //not connected
                    return;
                }

                var purchase = await billing.PurchaseAsync(App.storeCoffee, ItemType.InAppPurchase);

                //possibility that a null came through.
                if (purchase == null)
                {
                    //did not purchase
                }
                else if(purchase.State != PurchaseState.Purchased && purchase.State != PurchaseState.PaymentPending)
                {
                    //error
                }
                else
                {
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        // The thank-you dialog is shown only after consumption succeeds. If
                        // consumption returns false, the user sees the generic purchase error
                        // instead.
                        var consumedItem = await Plugin.InAppBilling.CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken);

                        if (consumedItem)
                        {
                            ShowDialog("", this.Resources.GetString(Resource.String.app_donated));
                        }
                        else
                        {
                            ShowDialog(strPurchaseErrorCaption, strPurchaseError);
                        }
                    }
                }

            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // A user cancel is silent. Any other billing error is logged and shown as the
                // generic error.
                if (purchaseEx.PurchaseError != PurchaseError.UserCancelled)
                {
                    Log.Debug("Purchase Error", "Purchase Error InAppBilling: " + purchaseEx.PurchaseError.ToString());
                    ShowDialog(strPurchaseErrorCaption, strPurchaseError);
                }
            }
            catch (System.Exception ex)
            {
                Log.Debug("Purchase Error", "Purchase Error: " + ex.Message);
                ShowDialog(strPurchaseErrorCaption, strPurchaseError);
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Opens a fixed donation web address with ActionView, leaving it to whatever app on the
        /// device handles web links.
        /// </summary>
        private void BuyCoffeePayPal()
        {
            var uri = Android.Net.Uri.Parse("https://www.paypal.com/donate/?hosted_button_id=YOUR_BUTTON_ID");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        /// <summary>
        /// Returns false only when billing cannot connect. Every other outcome, errors included,
        /// returns true after finally has disconnected. The finally block also runs on the early
        /// false return.
        /// </summary>
        async Task<bool> BuyAds()
        {
            string productId = App.storeAds;

            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    //Couldn't connect
                    return false;
                }

                // The purchase state picks one branch. Null and Restored clear ownership,
                // PaymentPending stores the token, and Purchased finalizes and marks the item
                // owned. Any other state changes nothing.
                var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchase);

                //possibility that a null came through.
                if (purchase == null)
                {
                    //did not purchase
                    App.settings.isLocalEnabled = false;
                    // In the null case the settings are cleared but the views are left as they
                    // were.
                    App.settings.isLocalEnabledPending = string.Empty;
                }
                else if(purchase.State == PurchaseState.Restored)
                {
                    App.settings.isLocalEnabled = false;
                    // A Restored state is treated as not owned here: the flag and pending token
                    // are cleared, and the buy controls appear again.
                    App.settings.isLocalEnabledPending = string.Empty;

                    mTxtStoreAdsPrice.Visibility = ViewStates.Visible;
                    mBtnAdsBuy.Visibility = ViewStates.Visible;

                    mBtnAdsPaymentPending.Visibility = ViewStates.Gone;
                    mBtnAdsAcquired.Visibility = ViewStates.Gone;
				}
                else if(purchase.State == PurchaseState.PaymentPending)
                {
                    // The purchase token is the pending marker. Being non-empty is what the
                    // visibility checks in OnCreateView and GetProductPrices treat as pending.
                    App.settings.isLocalEnabledPending = purchase.PurchaseToken;

                    mTxtStoreAdsPrice.Visibility = ViewStates.Gone;
                    mBtnAdsBuy.Visibility = ViewStates.Gone;

                    mBtnAdsPaymentPending.Visibility = ViewStates.Visible;
                    mBtnAdsAcquired.Visibility = ViewStates.Gone;
				}
				else if (purchase.State == PurchaseState.Purchased)
                {
                    // Finalizing comes before setting the flag. If it throws, the catch shows an
                    // error, and isLocalEnabled and the views stay as they were.
                    await billing.FinalizePurchaseAsync(new string[] { purchase.TransactionIdentifier });

                    App.settings.isLocalEnabled = true;
                    App.settings.isLocalEnabledPending = string.Empty;

					mTxtStoreAdsPrice.Visibility = ViewStates.Gone;
					mBtnAdsBuy.Visibility = ViewStates.Gone;

					mBtnAdsPaymentPending.Visibility = ViewStates.Gone;
					mBtnAdsAcquired.Visibility = ViewStates.Visible;
				}
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                if (purchaseEx.PurchaseError != PurchaseError.UserCancelled)
                {
                    Log.Debug("Purchase Error", "Purchase Error InAppBilling: " + purchaseEx.PurchaseError.ToString());
                    ShowDialog(strPurchaseErrorCaption, strPurchaseError);
                }
            }
            catch (System.Exception ex)
            {
                Log.Debug("Purchase Error", "Purchase Error: " + ex.Message);
                ShowDialog(strPurchaseErrorCaption, strPurchaseError);
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return true;
        }

        /// <summary>
        /// Follows the same connect, purchase, branch and disconnect steps and return rules as
        /// BuyAds. The Pro branches also set the ads flags, pending token or views, matching the
        /// rule that Pro covers the ads row.
        /// </summary>
        async Task<bool> BuyPro()
        {
            string productId = App.storePro;

            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    //Couldn't connect
                    return false;
                }

                var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchase);

                //possibility that a null came through.
                if (purchase == null)
                {
                    //did not purchase
                    App.settings.isLocalProEnabled = false;
                    // The null case only touches the Pro settings. The ads settings and all views
                    // are left unchanged.
                    App.settings.isLocalProEnabledPending = string.Empty;
                }
                else if (purchase.State == PurchaseState.Restored)
                {
                    App.settings.isLocalProEnabled = false;
                    App.settings.isLocalProEnabledPending = string.Empty;

                    // The Restored branch makes the ads buy controls visible again, but changes
                    // only the Pro flag and Pro pending token in settings.
                    mTxtStoreAdsPrice.Visibility = ViewStates.Visible;
                    mBtnAdsBuy.Visibility = ViewStates.Visible;

                    mBtnAdsPaymentPending.Visibility = ViewStates.Gone;
                    mBtnAdsAcquired.Visibility = ViewStates.Gone; 

					App.settings.isLocalProEnabled = false;
					App.settings.isLocalProEnabledPending = string.Empty;

					mTxtStoreAdsSyncPrice.Visibility = ViewStates.Visible;
					mBtnAdsSyncBuy.Visibility = ViewStates.Visible;

					mBtnAdsSyncPaymentPending.Visibility = ViewStates.Gone;
					mBtnAdsSyncAcquired.Visibility = ViewStates.Gone;
				}
                else if(purchase.State == PurchaseState.PaymentPending)
                {
                    App.settings.isLocalEnabled = false;
                    // The same token is stored in both pending fields, so after a restart both the
                    // ads row and the Pro row show as pending.
                    App.settings.isLocalEnabledPending = purchase.PurchaseToken;

                    mTxtStoreAdsPrice.Visibility = ViewStates.Gone;
                    mBtnAdsBuy.Visibility = ViewStates.Gone;

                    mBtnAdsPaymentPending.Visibility = ViewStates.Visible;
                    mBtnAdsAcquired.Visibility = ViewStates.Gone;

					App.settings.isLocalProEnabled = false;
					App.settings.isLocalProEnabledPending = purchase.PurchaseToken;

					mTxtStoreAdsSyncPrice.Visibility = ViewStates.Gone;
					mBtnAdsSyncBuy.Visibility = ViewStates.Gone;

					mBtnAdsSyncPaymentPending.Visibility = ViewStates.Visible;
					mBtnAdsSyncAcquired.Visibility = ViewStates.Gone;
				}
                else if (purchase.State == PurchaseState.Purchased)
                {
                    // As in BuyAds, finalizing comes first, so a throw here leaves both flags
                    // unset.
                    await billing.FinalizePurchaseAsync(new string[] { purchase.TransactionIdentifier });

                    // A Pro purchase also sets isLocalEnabled, so the ads row shows as acquired
                    // even if the ads item was never bought.
                    App.settings.isLocalEnabled = true;
                    App.settings.isLocalEnabledPending = string.Empty;

					mTxtStoreAdsPrice.Visibility = ViewStates.Gone;
					mBtnAdsBuy.Visibility = ViewStates.Gone;

					mBtnAdsPaymentPending.Visibility = ViewStates.Gone;
					mBtnAdsAcquired.Visibility = ViewStates.Visible;

					App.settings.isLocalProEnabled = true;
					App.settings.isLocalProEnabledPending = string.Empty;

					mTxtStoreAdsSyncPrice.Visibility = ViewStates.Gone;
					mBtnAdsSyncBuy.Visibility = ViewStates.Gone;

					mBtnAdsSyncPaymentPending.Visibility = ViewStates.Gone;
					mBtnAdsSyncAcquired.Visibility = ViewStates.Visible;
				}
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                if (purchaseEx.PurchaseError != PurchaseError.UserCancelled)
                {
                    Log.Debug("Purchase Error", "Purchase Error InAppBilling: " + purchaseEx.PurchaseError.ToString());
                    ShowDialog(strPurchaseErrorCaption, strPurchaseError);
                }
            }
            catch (System.Exception ex)
            {
                Log.Debug("Purchase Error", "Purchase Error: " + ex.Message);
                ShowDialog(strPurchaseErrorCaption, strPurchaseError);
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return true;
        }

		/// <summary>
		/// Builds and shows an AppCompat alert on the host Activity with one OK button. Every error
		/// and thank-you message in this class goes through here.
		/// </summary>
		public void ShowDialog(string title, string message)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder(this.Activity);

			alert.SetTitle(title);
			alert.SetMessage(message);
			alert.SetPositiveButton(Resource.String.app_ok, OkClicked);

			alert.Create().Show();
		}

		/// <summary>
		/// An empty handler. Pressing the positive button still closes the dialog, because
		/// AlertDialog dismisses itself on button clicks.
		/// </summary>
		void OkClicked(object sender, DialogClickEventArgs args)
		{
		}
	}
}
