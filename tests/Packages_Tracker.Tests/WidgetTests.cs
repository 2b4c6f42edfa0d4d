/*
 * Tests the home-screen widgets against the device's home screen. The package widget test stores
 * Shoes and Book, starts the app, places a single-package widget and configures it with the first
 * listed package. It then reads the widget's printed block for the name, state and last-update
 * time. It also checks that a refreshed state reaches the widget through its update broadcast. The
 * list widget test checks that its configuration gives no OK button without pro. With pro bought,
 * it checks that the configured filter and sort decide which rows appear and in what order.
 */
using Android.StandIn;
using Classes;
using Plugin.InAppBilling;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class WidgetTests : WithoutStartUpdate
    {
        private static ClaseDeliverTracker Package(string name, ClaseDeliverParser parser, string state, DateTime when)
        {
            parser.estados.Add(new ClaseEstado(state, when));
            return new ClaseDeliverTracker(name, new List<ClaseDeliverParser> { parser });
        }

        /// <summary>The printed block of widget id on the screen.</summary>
        private static string Widget(string screen, int id) => screen.Split("== ").First(b => b.StartsWith("widget " + id + " ("));

        /// <summary>
        /// PlaceWidget runs on the UI thread and gives the new widget's id, which Widget and
        /// HomeScreen.Rows use to find its output.
        /// </summary>
        private static Task<int> Place(Type provider) => TestDevice.OnUi(() => Task.FromResult(HomeScreen.PlaceWidget(provider)));

        /// <summary>The store holds Shoes and Book; a single-package widget is placed and configured with Shoes.</summary>
        private static async Task<(int, string)> PlaceShoesWidget()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker> {
                Package("Shoes", new ClaseDeliverAsigna("Shoes", "AS1"), "En reparto", new DateTime(2024, 3, 4, 9, 30, 0)),
                Package("Book", new ClaseDeliverAsigna("Book", "AS2"), "Admitido", new DateTime(2024, 3, 3, 9, 30, 0)) });
            await TestDevice.StartApp();
            int id = await Place(typeof(WidgetPackageProvider));
            // Row 0 of the package dialog is picked; the test below expects the widget to show
            // Shoes.
            return (id, await TestDevice.Type("click mLinWidgetConfigPackage", "item rvDialogListPackages 0", "click configFabOk"));
        }

        [Fact]
        public async Task PackageWidget_ShowsTheChosenPackagesStateAndLastUpdate()
        {
            (int id, string screen) = await PlaceShoesWidget();

            string widget = Widget(screen, id);
            Assert.StartsWith("widget " + id + " (widget_package_provider_layout)", widget);
            Assert.Contains("textViewPackageNameWidget: Shoes", widget);
            Assert.Contains("textViewPackageState: En reparto", widget);
            // The time is formatted with "g" in the current culture, so the expected text matches
            // whatever culture the run uses.
            Assert.Contains("textViewPackageLastUpdateWidget: " + new DateTime(2024, 3, 4, 9, 30, 0).ToString("g"), widget);
        }

        [Fact]
        public async Task PackageWidget_AfterAnUpdate_TheUpdateBroadcastShowsTheNewState()
        {
            (int id, _) = await PlaceShoesWidget();
            // The served page is a table with "Entregado" and a date, which the refresh is
            // expected to store as the package's state.
            TestDevice.ServeAsProxy("<table><tr><th>Estado</th><th>Fecha</th></tr><tr><td><strong>Entregado</strong></td><td>05/03/2024 - 14:07</td></tr></table>");

            await TestDevice.Type("refresh main_list_swipe");
            // The refresh runs in the background, so the test polls the store until the new state
            // is saved.
            Assert.True(await TestDevice.WaitFor(() => ClaseDB.GetAllDelivers().Any(d => d.estadoActual == "Entregado")));
            // A removed widget whose id starts with this one's still has its settings stored first.
            App.settings.widgetPackageProvider = "ID=" + id + "2,THEME=0,PACKID=gone,LSLASTUPD=0;" + App.settings.widgetPackageProvider;
            // For example, id 5 gives a stale entry "ID=52" placed first, whose text begins with
            // "ID=5"; the widget must still show its own package's state.
            await TestDevice.OnUi(() => { WidgetPackageProvider.UpdateAppWidget(Android.App.Application.Context); return Task.FromResult(0); });

            Assert.Contains("textViewPackageState: Entregado", Widget(await TestDevice.Screen(), id));
        }

        [Fact]
        public async Task ListWidget_IsProOnly_AndListsTheFilteredPackagesInTheChosenOrder()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker> {
                Package("Shoes", new ClaseDeliverAsigna("Shoes", "AS1"), "En reparto", DateTime.Now),
                Package("Cap", new ClaseDeliverGLS("Cap", "123", "28001"), "In transit", DateTime.Now),
                Package("Done", new ClaseDeliverGLS("Done", "456", "28001") { entregadoFromDB = true }, "Delivered", DateTime.Now) });
            try
            {
                await TestDevice.StartApp();
                await Place(typeof(WidgetListProvider));
                // Without pro, the configuration screen shows no OK button.
                Assert.DoesNotContain("configFabOk", await TestDevice.Screen());
                Assert.DoesNotContain("WidgetListConfigActivity", await TestDevice.Type("back")); // leaving the configuration takes the widget off

                CrossInAppBilling.SetPurchased(App.storePro);
                await TestDevice.StartApp();
                // The pro flag is set asynchronously after the restart, so the test waits for it.
                Assert.True(await TestDevice.WaitFor(() => App.settings.isLocalProEnabled));
                int id = await Place(typeof(WidgetListProvider));
                string widget = Widget(await TestDevice.Type("click mLinWidgetConfigFilter", "item rvDialogListFilters 2", "button positive",
                    "click mLinWidgetConfigSort", "click radProvName", "click radDes", "button positive", "click configFabOk"), id);

                // Exactly two rows must remain, which means the filter dropped only the delivered
                // package.
                Assert.Equal(2, await TestDevice.OnUi(() => Task.FromResult(HomeScreen.Rows(id).Count)));
                Assert.DoesNotContain("Done", widget);
                Assert.True(widget.IndexOf("widget_item_trackername: Cap") < widget.IndexOf("widget_item_trackername: Shoes"), widget);
            }
            finally
            {
                // The purchase and the local pro flag are both undone in finally, so later tests
                // run without pro.
                await CrossInAppBilling.Current.ConsumePurchaseAsync(App.storePro, null);
                App.settings.isLocalProEnabled = false;
            }
        }
    }
}
