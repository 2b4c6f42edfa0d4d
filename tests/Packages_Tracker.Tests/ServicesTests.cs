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
        [Fact]
        public void EbayAnswer_GivesEachOrderLinesTrackingNumber()
        {
            string xml = "<GetMyeBayBuyingResponse xmlns=\"urn:ebay:apis:eBLBaseComponents\"><WonList><OrderTransactionArray>" +
                "<OrderTransaction><Transaction><CreatedDate>2024-03-04T10:00:00.000Z</CreatedDate><OrderLineItemID>111-1</OrderLineItemID><Item><Title>Lamp</Title></Item></Transaction></OrderTransaction>" +
                "<OrderTransaction><Order><TransactionArray>" +
                "<Transaction><OrderLineItemID>222-1</OrderLineItemID><Item><Title>Desk</Title></Item></Transaction>" +
                "<Transaction><OrderLineItemID>222-2</OrderLineItemID><Item /></Transaction>" +
                "</TransactionArray></Order></OrderTransaction></OrderTransactionArray></WonList></GetMyeBayBuyingResponse>";

            var orders = ClaseEbayLogin.ReadOrders(xml, new DeliversServicesDB { Service = ServicesLogin.eBay, User = "buyer", Culture = "en-US" });

            Assert.Equal(new[] { ("Lamp", "111-1"), ("Desk", "222-1"), ("222-2", "222-2") }, orders.Select(o => (o.nombre, o.numSeguimiento)));
            Assert.All(orders, o => Assert.Equal(("ClaseDeliverEbay", "buyer", o.numSeguimiento), (o.nombreProvFix, o.userService, o.orderNumberService)));
            Assert.Equal(new DateTime(2024, 3, 4, 10, 0, 0), orders[0].orderDate);
        }

        [Fact]
        public async Task AmazonOrders_AreImportedOnceWithTheAmazonCarrier_AndListedOnTheServicesPage()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            await TestDevice.StartApp();
            var service = new DeliversServicesDB { Service = ServicesLogin.Amazon, Culture = "com", User = "me@example.com" };
            string today = DateTime.Today.ToString("MMMM d, yyyy", new CultureInfo("en-US"));
            string html = "<span>March 4, 2020</span><a href=\"/gp/your-account/ship-track?itemId=i0&amp;orderId=100\">Track</a>" +
                $"<span>{today}</span><a href=\"/gp/your-account/ship-track?itemId=i1&amp;orderId=111\">Track</a>" +
                "<a href=\"/gp/your-account/ship-track?itemId=i2&amp;orderId=222\">Track</a>";
            var orders = ClaseAmazonLogin.ReadOrders(html, service);
            MethodInfo import = typeof(MainActivityFragment).GetMethod("HandleAmazonPackages", BindingFlags.Instance | BindingFlags.NonPublic);
            object fragment = RuntimeHelpers.GetUninitializedObject(typeof(MainActivityFragment));

            await TestDevice.OnUi(() =>
            {
                import.Invoke(fragment, new object[] { orders, service, DateTime.Today.AddDays(-1) });
                import.Invoke(fragment, new object[] { ClaseAmazonLogin.ReadOrders(html, service), service, DateTime.Today.AddDays(-1) });
                return Task.FromResult(0);
            });

            App.deliverCollection = null;
            var parsers = ClaseDB.GetAllDelivers().Select(d => Assert.Single(d.DeliverTracker)).ToList();
            Assert.Equal(new[] { "111", "222" }, parsers.Select(p => p.orderNumberService).OrderBy(n => n));
            Assert.All(parsers, p => Assert.Equal(("ClaseDeliverAmazonLogistics", "Amazon Logistics"), (p.nombreProvFix, p.nombreProv)));
            Assert.Contains("https://www.amazon.com/gp/your-account/ship-track?itemId=i1&orderId=111", parsers.Select(p => p.numSeguimiento));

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
            Assert.Contains("SettingsServicesFragment.Login: no network", App.GetLog(App.errorSB.eBay));
            Assert.Null(Android.StandIn.Device.OpenDialog);
        }
    }
}
