/*
 * Drives the add-package screen through TestDevice command strings and checks both the printed
 * screen text and what ClaseDB stored. Each test starts from an empty store through StartEmpty, so
 * rows from earlier tests can't show up. The tests cover the carriers offered for a typed number,
 * the extra fields a carrier's dialog asks for, the refusal of incomplete input, and the clipboard
 * offer that depends on the pro purchase. The clipboard and the purchase are shared device state,
 * so the clipboard test resets both in its finally block.
 */
using Classes;
using Plugin.InAppBilling;
using Xunit;

namespace Packages_Tracker.Tests
{
    /// <summary>
    /// Test classes in one xUnit collection never run in parallel, which matters because they share
    /// the device, the database and the static App state.
    /// </summary>
    [Collection("device")]
    public class AddPackageTests
    {
        /// <summary>
        /// Clearing App.deliverCollection before the start keeps the started app from being handed
        /// the collection a previous test left behind; the returned string is the screen printed
        /// after start.
        /// </summary>
        private static async Task<string> StartEmpty()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            App.deliverCollection = null;
            return await TestDevice.StartApp();
        }

        [Fact]
        public async Task TwoNumbersInTurn_EachOffersItsDetectedCarriers_AndBothPackagesAreSavedAndListedAfterARestart()
        {
            await StartEmpty();

            // Typing the number fills the carrier list, and the first assertion checks which
            // carrier was offered for it.
            string screen = await TestDevice.Type("click main_list_fab_add", "type txtAddName My parcel", "type txtAddNumSeg 3SABCD1234567");
            Assert.Contains("[txtDeliver] TextView \"PostNL\"", screen);
            // Item 0 picks the first offered carrier; its dialog takes a country and a postcode,
            // and the positive button confirms it before btnAdd saves; the second add then types a
            // different number.
            screen = await TestDevice.Type("item rvListProviders 0", "type txtDialogAddCountrySearch Netherlands", "item rvListCountries 1",
                "type txtDialogAddCodPostal 1234AB", "button positive", "click btnAdd",
                "click main_list_fab_add", "type txtAddName Tapas", "type txtAddNumSeg AB-12CD-34EF");
            Assert.Contains("[txtDeliver] TextView \"SEUR\"", screen);
            // The carrier list is rebuilt for the second number, so the first number's carrier
            // must not still be shown.
            Assert.DoesNotContain("PostNL", screen);
            // This carrier's dialog asks for a postcode and a phone instead of a country.
            await TestDevice.Type("item rvListProviders 0", "type txtDialogAddCodPostal 28001", "type txtDialogAddPhone 600000000", "button positive", "click btnAdd");

            // Dropping the in-memory collection before the restart makes the listed rows come from
            // the store, which proves both packages were saved.
            App.deliverCollection = null;
            screen = await TestDevice.StartApp();
            Assert.Contains("[mainListTxtNombre] TextView \"My parcel\"", screen);
            Assert.Contains("[mainListTxtNombre] TextView \"Tapas\"", screen);
            // Ordering by nombre puts "My parcel" before "Tapas", so stored[0] is the first
            // package; Assert.Single also requires exactly one carrier per package.
            var stored = ClaseDB.GetAllDelivers().OrderBy(d => d.nombre).Select(d => Assert.Single(d.DeliverTracker)).ToList();
            Assert.Equal(("ClaseDeliverPostNL", "3SABCD1234567", "NL", "1234AB"),
                (stored[0].nombreProvFix, stored[0].numSeguimiento, stored[0].codeCountry, stored[0].codPostal));
            Assert.Equal(("ClaseDeliverSeur", "AB-12CD-34EF", "28001", "600000000"),
                (stored[1].nombreProvFix, stored[1].numSeguimiento, stored[1].codPostal, stored[1].phoneNumber));
        }

        /// <summary>
        /// Covers two refusals in turn: no number at all, then a number whose carrier's dialog was
        /// confirmed with its fields empty.
        /// </summary>
        [Fact]
        public async Task EmptyNumber_OrANeededFieldLeftEmpty_GetsTheCodesMessage_AndSavesNothing()
        {
            await StartEmpty();

            Assert.Contains("== toast: Type the tracking number first", await TestDevice.Type("click main_list_fab_add", "click btnAdd"));
            string screen = await TestDevice.Type("type txtAddNumSeg 3SABCD1234567", "item rvListProviders 0", "button positive", "click btnAdd");

            Assert.Contains("== toast: Fill in the data the courier needs: PostNL", screen);
            // The printed screen begins with the current activity, so StartsWith shows the add
            // screen is still open after the refused add.
            Assert.StartsWith("== AddPackageActivity", screen);
            Assert.Empty(ClaseDB.GetAllDelivers());
            // Checking both the store and the in-memory collection shows nothing was added on
            // either side.
            Assert.Equal(0, App.deliverCollection.ItemCount);
        }

        [Fact]
        public async Task NumberOnTheClipboard_IsOfferedOnlyWithPro()
        {
            // The clipboard is set before the app starts because the offer is checked when the
            // list opens.
            await TestDevice.Type("clipboard RR987654321AT");
            try
            {
                await StartEmpty();
                // The pause gives the app time to open a dialog if it were going to, so the
                // absence check isn't passed merely by checking too early.
                await Task.Delay(1500);
                Assert.DoesNotContain("== dialog", await TestDevice.Screen());

                // The same clipboard and a fresh start must now open the dialog, since only the
                // purchase changed.
                CrossInAppBilling.SetPurchased(App.storePro);
                await StartEmpty();
                Assert.True(await TestDevice.WaitFor(() => Android.StandIn.Device.OpenDialog != null));
                Assert.Contains("[tvNumSeguimiento] TextView \"RR987654321AT\"", await TestDevice.Screen());
                Assert.Contains("[tvTitle] TextView \"Add the package from the clipboard?\"", await TestDevice.Screen());
                string screen = await TestDevice.Type("click btAdd");
                Assert.Contains("[txtAddNumSeg] EditText \"RR987654321AT\"", screen);
                Assert.Contains("[txtDeliver] TextView \"Austrian Post\"", screen);

                // With two numbers on the clipboard the dialog switches to the list form, with its
                // own title, and still names the detected carrier.
                await TestDevice.Type("clipboard RR987654321AT\\nRR987654322AT");
                await StartEmpty();
                Assert.True(await TestDevice.WaitFor(() => Android.StandIn.Device.OpenDialog != null));
                Assert.Contains("[tvProvider] TextView \"Austrian Post\"", await TestDevice.Screen());
                Assert.Contains("[tvTitle] TextView \"Tracking numbers in the clipboard\"", await TestDevice.Screen());
            }
            finally
            {
                // Consuming the purchase, clearing the local pro flag and emptying the clipboard
                // lets later tests in the collection start unpaid with nothing to offer.
                await CrossInAppBilling.Current.ConsumePurchaseAsync(App.storePro, "");
                App.settings.isLocalProEnabled = false;
                await TestDevice.Type("clipboard ");
            }
        }
    }
}
