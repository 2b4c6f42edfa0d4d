/*
 * Exercises the main list actions: swipe, multi-select delete, mark as delivered, sort, filter,
 * theme and updating at start. Store and EmptyStore write the database directly so each test knows
 * its rows exactly, and Rows pulls the shown names out of the screen text in display order.
 * Pro-only actions are tried first without the purchase and then after
 * CrossInAppBilling.SetPurchased. Unpaid and the finally blocks put back the purchase, settings
 * and ANDROID_NETWORK, since every test in the collection shares them.
 */
using System.Text.RegularExpressions;
using Android.StandIn;
using Classes;
using Plugin.InAppBilling;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class ListActionsTests
    {
        /// <summary>
        /// The parser comes from the registry by its key, so the row shows the registry's carrier
        /// name; timeStart is set on the package too, which the creation sort reads.
        /// </summary>
        private static ClaseDeliverTracker Store(string name, string carrier, string number, DateTime start)
        {
            ClaseDeliverParser parser = ClaseTrackersList.GetItem(carrier);
            parser.InsertData(name, number, "", start, "", "", "", "", "", "", "");
            var package = new ClaseDeliverTracker(name, new List<ClaseDeliverParser> { parser }) { timeStart = start };
            ClaseDB.AddDeliver(package);
            return package;
        }

        private static void EmptyStore()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            App.deliverCollection = null;
        }

        private static async Task Unpaid()
        {
            await CrossInAppBilling.Current.ConsumePurchaseAsync(App.storePro, "");
            App.settings.isLocalProEnabled = false;
        }

        /// <summary>
        /// The pattern takes only word characters, so a name with a space would not be matched;
        /// every name used here is a single word.
        /// </summary>
        private static string[] Rows(string screen) =>
            Regex.Matches(screen, "mainListTxtNombre\\] TextView \"(\\w+)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public async Task SwipeSelectDeleteMarkSortFilterAndTheme_ShowInTheListAndAreKept()
        {
            EmptyStore();
            var alpha = Store("Alpha", "ClaseDeliverGLS", "11111111111", new DateTime(2024, 1, 2));
            var bravo = Store("Bravo", "ClaseDeliverAsigna", "AS2", new DateTime(2024, 1, 3));
            var charlie = Store("Charlie", "ClaseDeliverAustrianPost", "RR123456789AT", new DateTime(2024, 1, 1));
            (App.settings.listElementSort, App.settings.listElementSortAscDesc, App.settings.listElementSwipeLeft) = (0, 0, 2);
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
            try
            {
                Assert.Equal(new[] { "Charlie", "Alpha", "Bravo" }, Rows(await TestDevice.StartApp()));
                // Without the purchase neither swipe does anything: no dialog opens and charlie
                // stays not delivered.
                string screen = await TestDevice.Type("swipe main_list_recyclerView 0 left", "swipe main_list_recyclerView 0 right");
                Assert.DoesNotContain("== dialog", screen);
                Assert.False(ClaseDB.GetDeliver(charlie.id).manualDelivered);

                CrossInAppBilling.SetPurchased(App.storePro);
                // The app is restarted once the purchase is set, and the same left swipe now marks
                // charlie delivered in both the row and the store.
                await TestDevice.StartApp();
                screen = await TestDevice.Type("swipe main_list_recyclerView 0 left");
                Assert.Contains("mainListImgCompleted", screen);
                Assert.True(ClaseDB.GetDeliver(charlie.id).manualDelivered);

                screen = await TestDevice.Type("menu menuMainSort", "click radProvName", "button positive");
                // Sort 2 orders by carrier display name: Asigna (Bravo), Austrian Post (Charlie),
                // GLS (Alpha).
                Assert.Equal(new[] { "Bravo", "Charlie", "Alpha" }, Rows(screen));
                Assert.Equal(2, App.settings.listElementSort);
                screen = await TestDevice.Type("menu menuMainSort", "click radCreate", "click radDes", "button positive");
                // Creation order descending reverses the start order to Bravo, Alpha, Charlie, and
                // the settings keep sort 0 with direction 1.
                Assert.Equal(new[] { "Bravo", "Alpha", "Charlie" }, Rows(screen));
                Assert.Equal((0, 1), (App.settings.listElementSort, App.settings.listElementSortAscDesc));

                screen = await TestDevice.Type("click main_list_filter", "item rvDialogListFilters 1", "button positive");
                // Filter entry 1 leaves only Charlie, the package marked delivered above, and is
                // kept as listElementVisible 1.
                Assert.Equal(new[] { "Charlie" }, Rows(screen));
                Assert.Equal(1, App.settings.listElementVisible);
                screen = await TestDevice.Type("click main_list_filter", "item rvDialogListFilters 0", "button positive");
                Assert.Equal(new[] { "Bravo", "Alpha", "Charlie" }, Rows(screen));

                // The right swipe on row 0 (Bravo) asks for confirmation; the positive button
                // removes it from both the list and the store.
                screen = await TestDevice.Type("swipe main_list_recyclerView 0 right", "button positive");
                Assert.Equal(new[] { "Alpha", "Charlie" }, Rows(screen));
                Assert.Null(ClaseDB.GetDeliver(bravo.id));

                // Holding row 0 starts selection and tapping row 1 adds to it, so the title counts
                // two.
                Assert.Contains("\"2 selected\"", await TestDevice.Type("hold main_list_recyclerView 0", "item main_list_recyclerView 1"));
                Assert.Contains("No packages", await TestDevice.Type("menu menuMainDelete", "button positive"));
                Assert.Empty(ClaseDB.GetAllDelivers());

                screen = await TestDevice.Type("menu menuMainSettings", "click btnSettingsTheme", "click radThemeDark", "button positive");
                Assert.Contains("[settings_theme_text2] TextView \"Dark\"", screen);
                await TestDevice.Type("back");
                // The theme is checked by resolving the activity's colorBackground attribute;
                // repeating the check after a restart with a dropped collection shows the choice
                // was kept.
                Assert.Equal(Resource.Color.backgroundDark, ThemeHandler.GetAttribColorResource(Device.CurrentActivity, Resource.Attribute.colorBackground));
                App.deliverCollection = null;
                await TestDevice.StartApp();
                Assert.Equal(Resource.Color.backgroundDark, ThemeHandler.GetAttribColorResource(Device.CurrentActivity, Resource.Attribute.colorBackground));
            }
            finally
            {
                // Every setting this test touched is put back, including theme and filter, which
                // were changed through the screen.
                await Unpaid();
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
                (App.settings.listElementSort, App.settings.listElementSortAscDesc, App.settings.listElementSwipeLeft, App.settings.theme, App.settings.listElementVisible) = (0, 0, 1, 0, 0);
            }
        }

        [Fact]
        public async Task DeleteWithNothingSelected_DoesNothing()
        {
            EmptyStore();
            Store("Alpha", "ClaseDeliverGLS", "11111111111", new DateTime(2024, 1, 2));
            await TestDevice.StartApp();

            // With nothing selected, delete must open no dialog, show no toast and leave the row
            // and the store alone.
            string screen = await TestDevice.Type("menu menuMainDelete");

            Assert.DoesNotContain("== dialog", screen);
            Assert.DoesNotContain("== toast", screen);
            Assert.Equal(new[] { "Alpha" }, Rows(screen));
            Assert.Single(ClaseDB.GetAllDelivers());
        }

        [Fact]
        public async Task StartUpdate_FollowsTheSetting_AndTheLeftSwipeUpdatesThePackage()
        {
            // ServeAsProxy answers requests with this page and returns a list that collects each
            // requested URL, which the test reads to tell whether an update ran.
            List<string> requested = TestDevice.ServeAsProxy("<table><tr><th>Estado</th><th>Fecha</th></tr>" +
                "<tr><td><strong>En reparto</strong></td><td>04/03/2024 - 09:30</td></tr></table>");
            EmptyStore();
            var bravo = Store("Bravo", "ClaseDeliverAsigna", "AS2", new DateTime(2024, 1, 3));
            // This second package is used only to check that an update at start leaves its carrier
            // out.
            Store("Lamp", "ClaseDeliverTaiwanPost", "TW123", new DateTime(2024, 1, 4));
            App.settings.startUpdateEnabled = false;
            CrossInAppBilling.SetPurchased(App.storePro);
            try
            {
                await TestDevice.StartApp();
                await Task.Delay(500);
                // With startUpdateEnabled off, starting the app must request nothing.
                Assert.Empty(requested);

                Assert.Contains("\"En reparto\"", await TestDevice.Type("swipe main_list_recyclerView 0 left"));
                // The left swipe updates the package, and the store holds exactly the one state
                // served.
                Assert.Equal("En reparto", ClaseDB.GetDeliver(bravo.id).DeliverTracker[0].estados.Single().estado);

                requested.Clear();
                (App.settings.startUpdateEnabled, App.settings.startUpdateCaptchaEnabled) = (true, false);
                await TestDevice.StartApp();
                Assert.True(await TestDevice.WaitFor(() => requested.Count > 0));
                // The extra pause lets later requests arrive so the absence check sees them.
                await Task.Delay(500);
                // ToList snapshots the requests, since the running update may still be adding to
                // the list.
                Assert.DoesNotContain(requested.ToList(), u => u.Contains("post.gov.tw"));
            }
            finally
            {
                await Unpaid();
                (App.settings.startUpdateEnabled, App.settings.startUpdateCaptchaEnabled) = (true, true);
            }
        }
    }
}
