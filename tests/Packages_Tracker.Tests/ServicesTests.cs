/*
 * Tests the shop imports that turn orders into packages. The eBay and Amazon handlers are private
 * members of MainActivityFragment, so they are found by reflection and called through
 * TestDevice.OnUi on a fragment made with GetUninitializedObject. Each import runs twice with the
 * same data to check that orders already imported are not added again. A third test connects eBay
 * with the network off and checks the error text, the log entry and that no dialog stays open.
 */
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class ServicesTests
    {
        /// <summary>
        /// The canned answer holds three order lines: a single transaction titled Lamp, then one
        /// order with two transactions, Desk and 222-2, whose Item element is empty and so has no
        /// title.
        /// </summary>
        private const string EbayAnswer = "<GetMyeBayBuyingResponse xmlns=\"urn:ebay:apis:eBLBaseComponents\"><WonList><OrderTransactionArray>" +
                "<OrderTransaction><Transaction><CreatedDate>2024-03-04T10:00:00.000Z</CreatedDate><OrderLineItemID>111-1</OrderLineItemID><Item><Title>Lamp</Title></Item></Transaction></OrderTransaction>" +
                "<OrderTransaction><Order><TransactionArray>" +
                "<Transaction><OrderLineItemID>222-1</OrderLineItemID><Item><Title>Desk</Title></Item></Transaction>" +
                "<Transaction><OrderLineItemID>222-2</OrderLineItemID><Item /></Transaction>" +
                "</TransactionArray></Order></OrderTransaction></OrderTransactionArray></WonList></GetMyeBayBuyingResponse>";

        [Fact]
        public async Task EbayImport_AddsEachOrdersTrackingNumberOnce()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            await TestDevice.StartApp();
            List<string> requested = TestDevice.ServeAsProxy(EbayAnswer);
            var service = new DeliversServicesDB { Service = ServicesLogin.eBay, Culture = "en-US", User = "buyer", UserName = "buyer",
                LastAccess = "2024-03-01T00:00:00", LastToken = DateTime.UtcNow.ToString("s"), AccessToken = IO.Encrypt("token", "buyer") };
            ClaseDB.Add(service);
            // The handler is private, so it is looked up by name; if it were renamed GetMethod
            // would return null and the Invoke would throw.
            MethodInfo import = typeof(MainActivityFragment).GetMethod("HandleEbayRequest", BindingFlags.Instance | BindingFlags.NonPublic);
            // No constructor or Android lifecycle runs on this object, so the call works only
            // while the handler uses no field they would set.
            object fragment = RuntimeHelpers.GetUninitializedObject(typeof(MainActivityFragment));
            // Counts the trackers for the eBay carrier key in the in-memory collection.
            Func<int> imported = () => App.deliverCollection.GetTrackersFromCourier("ClaseDeliverEbay").Count;

            await TestDevice.OnUi(() => { import.Invoke(fragment, new object[] { service, new DateTime(2024, 3, 1) }); return Task.FromResult(0); });
            // The first import adds three packages, one per order line.
            Assert.True(await TestDevice.WaitFor(() => imported() == 3));
            await TestDevice.OnUi(() => { import.Invoke(fragment, new object[] { service, new DateTime(2024, 3, 1) }); return Task.FromResult(0); });
            // Waiting for the second request shows the second import has fetched before the count
            // is read again.
            Assert.True(await TestDevice.WaitFor(() => requested.Count == 2));
            // A short pause lets any adding that follows the request finish.
            await Task.Delay(300);

            // The count is read on the UI thread; still 3 means the repeated orders were skipped.
            Assert.Equal(3, await TestDevice.OnUi(() => Task.FromResult(imported())));
            Assert.Equal("https://api.ebay.com/ws/api.dll", requested[0]);
            // Sorted by number: Lamp with 111-1, Desk with 222-1, and 222-2, whose missing title
            // falls back to its number.
            Assert.Equal(new[] { ("Lamp", "111-1"), ("Desk", "222-1"), ("222-2", "222-2") },
                ClaseDB.GetAllDelivers().Select(d => (d.nombre, d.DeliverTracker[0].numSeguimiento)).OrderBy(p => p.Item2));
        }

        [Fact]
        public async Task AmazonOrders_AreImportedOnceWithTheAmazonCarrier_AndListedOnTheServicesPage()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            await TestDevice.StartApp();
            var service = new DeliversServicesDB { Service = ServicesLogin.Amazon, Culture = "com", User = "me@example.com" };
            // Today's date is written the way the page shows it in English, placing order 111
            // under a current date; order 100 sits under an old date and order 222 has no date of
            // its own.
            string today = DateTime.Today.ToString("MMMM d, yyyy", new CultureInfo("en-US"));
            string html = "<span>March 4, 2020</span><a href=\"/gp/your-account/ship-track?itemId=i0&amp;orderId=100\">Track</a>" +
                $"<span>{today}</span><a href=\"/gp/your-account/ship-track?itemId=i1&amp;orderId=111\">Track</a>" +
                "<a href=\"/gp/your-account/ship-track?itemId=i2&amp;orderId=222\">Track</a>";
            var orders = ClaseAmazonLogin.ReadOrders(html, service);
            MethodInfo import = typeof(MainActivityFragment).GetMethod("HandleAmazonPackages", BindingFlags.Instance | BindingFlags.NonPublic);
            object fragment = RuntimeHelpers.GetUninitializedObject(typeof(MainActivityFragment));

            // The second import parses the page afresh, so duplicates must be recognised from
            // stored data rather than by reusing the same order objects.
            await TestDevice.OnUi(() =>
            {
                import.Invoke(fragment, new object[] { orders, service, DateTime.Today.AddDays(-1) });
                import.Invoke(fragment, new object[] { ClaseAmazonLogin.ReadOrders(html, service), service, DateTime.Today.AddDays(-1) });
                return Task.FromResult(0);
            });

            // Dropping the collection makes later screens read from the store.
            App.deliverCollection = null;
            var parsers = ClaseDB.GetAllDelivers().Select(d => Assert.Single(d.DeliverTracker)).ToList();
            // Only orders 111 and 222 are stored, once each despite two imports; order 100, listed
            // under the old date, is not.
            Assert.Equal(new[] { "111", "222" }, parsers.Select(p => p.orderNumberService).OrderBy(n => n));
            Assert.All(parsers, p => Assert.Equal(("ClaseDeliverAmazonLogistics", "Amazon Logistics"), (p.nombreProvFix, p.nombreProv)));
            // The stored tracking number is the full tracking link built from the Culture value
            // and the href, with the HTML entity turned back into "&".
            Assert.Contains("https://www.amazon.com/gp/your-account/ship-track?itemId=i1&orderId=111", parsers.Select(p => p.numSeguimiento));

            // The services page lists the imported order numbers.
            string screen = await TestDevice.Type("menu menuMainSettings", "click btnSettingsServices");
            Assert.Contains("[txtServiceOrder] TextView \"111\"", screen);
            Assert.Contains("[txtServiceOrder] TextView \"222\"", screen);
        }

        [Fact]
        public async Task ConnectingEbay_WithNoNetwork_ShowsTheErrorOnTheServicesPage()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            await TestDevice.StartApp();
            await TestDevice.Type("menu menuMainSettings", "click btnSettingsServices");
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
            string screen;
            try
            {
                screen = await TestDevice.Type("click btnServiceEbayLogin");
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
            }

            Assert.Contains("[txtServicesError] TextView \"No network: the shop can't be reached\"", screen);
            // The same failure is also written to the eBay log.
            Assert.Contains("SettingsServicesFragment.Login: no network", App.GetLog(App.errorSB.eBay));
            Assert.Null(Android.StandIn.Device.OpenDialog);
        }
    }
}
