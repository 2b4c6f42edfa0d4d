/*
 * Checks the main list against the store: the empty view, a stored package's row, the bold mark
 * for new states and how opening the package clears it, and pull-to-refresh without network.
 * StorePackage writes a ClaseDeliverAsigna package with the given states straight to ClaseDB,
 * TestDevice.ServeAsProxy supplies the page an update reads, and ANDROID_NETWORK switches the
 * network off around single refreshes and back on in finally.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class MainListTests
    {
        /// <summary>
        /// States are added straight to the parser's estados, so a package can start with known
        /// states without any update.
        /// </summary>
        private static ClaseDeliverTracker StorePackage(string name, string number, params (string estado, DateTime fecha)[] states)
        {
            var parser = new ClaseDeliverAsigna(name, number);
            foreach (var s in states)
                parser.estados.Add(new ClaseEstado(s.estado, s.fecha));
            var package = new ClaseDeliverTracker(name, new List<ClaseDeliverParser> { parser });
            ClaseDB.AddDeliver(package);
            return package;
        }

        [Fact]
        public async Task App_StartsWithThePackagesOfTheStore_OrTheEmptyView()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            // Dropping the collection makes the start read the emptied store and show the empty
            // view.
            App.deliverCollection = null;
            Assert.Contains("No packages", await TestDevice.StartApp());

            StorePackage("Shoes", "AS1", ("En reparto", new DateTime(2024, 3, 4)));
            string screen = await TestDevice.StartApp();

            Assert.Contains("[mainListTxtNombre] TextView \"Shoes\"", screen);
            Assert.Contains("[mainListTxtProv] TextView \"Asigna\"", screen);
            Assert.Contains("\"En reparto\"", screen);
            Assert.DoesNotContain("No packages", screen);
        }

        [Fact]
        public async Task AnUpdateWithNewStates_MarksTheRow_UntilThePackageIsOpened()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            // The package starts with no states, so the served state counts as new.
            var package = StorePackage("Shoes", "AS1");
            string states = "<table><tr><th>Estado</th><th>Fecha</th></tr><tr><td><strong>En reparto</strong></td><td>04/03/2024 - 09:30</td></tr></table>";
            TestDevice.ServeAsProxy(states);

            await TestDevice.StartApp();
            // Bold marks a row whose update found new states; WaitFor is needed because the update
            // finishes after the start returns.
            Assert.True(await TestDevice.WaitFor(() => DeviceHost.Screen.Print().Contains("[mainListTxtNombre] TextView \"Shoes\" (bold)")));

            // Opening the package and going back clears the mark: a newline right after the name
            // means no "(bold)" follows, and removing \r makes the check hold for either line
            // ending.
            string screen = await TestDevice.Type("item main_list_recyclerView 0", "back");
            Assert.Contains("[mainListTxtNombre] TextView \"Shoes\"\n", screen.Replace("\r", ""));
            Assert.True(ClaseDB.GetDeliver(package.id).isOpened);

            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
            // A refresh that fails for lack of network shows the error icon but must not mark the
            // row new again.
            try { screen = await TestDevice.Type("refresh main_list_swipe"); }
            finally { Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on"); }
            Assert.Contains("[mainListImgError]", screen);
            Assert.Contains("[mainListTxtNombre] TextView \"Shoes\"\n", screen.Replace("\r", ""));
            Assert.True(ClaseDB.GetDeliver(package.id).isOpened);

            // A not-found page keeps the row's previous state.
            TestDevice.ServeAsProxy("<p>Expedicion no encontrada</p>");
            screen = await TestDevice.Type("refresh main_list_swipe");
            Assert.Contains("\"En reparto\"", screen);
            TestDevice.ServeAsProxy(states);
            // Serving the same state again brings nothing new, so the row stays plain and isOpened
            // stays true.
            screen = await TestDevice.Type("refresh main_list_swipe");
            Assert.Contains("[mainListTxtNombre] TextView \"Shoes\"\n", screen.Replace("\r", ""));
            Assert.True(ClaseDB.GetDeliver(package.id).isOpened);
        }

        [Fact]
        public async Task PullToRefresh_WithNoNetwork_KeepsEachRowsStatesWithItsError_AndATapOpensThePackage()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            App.deliverCollection = null;
            StorePackage("Shoes", "AS1", ("En reparto", new DateTime(2024, 3, 4)));
            StorePackage("Lamp", "AS2", ("Entregado", new DateTime(2024, 3, 5)));
            string screen;
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
            try
            {
                // Starting with the network off shows no error icon, so any icon seen later comes
                // from the refresh.
                Assert.DoesNotContain("mainListImgError", await TestDevice.StartApp());
                screen = await TestDevice.Type("refresh main_list_swipe");
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
            }

            Assert.Contains("\"En reparto\"", screen);
            Assert.Contains("\"Entregado\"", screen);
            // Splitting on the marker gives one piece more than its occurrences: two packages give
            // two error icons.
            Assert.Equal(2, screen.Split("[mainListImgError]").Length - 1);
            // After the failed refresh every package in the collection carries error -2.
            Assert.All(App.deliverCollection.ToList(), d => Assert.Equal(-2, d.error));

            // A row with an error still opens its package on tap.
            screen = await TestDevice.Type("item main_list_recyclerView 0");
            Assert.StartsWith("== PackageDetailActivity", screen);
            Assert.Contains("[toolbar_text] TextView \"Shoes\"", screen);
        }
    }
}
