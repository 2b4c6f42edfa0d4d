/*
 * Drives the package detail screen through TestDevice. Each test writes a single package to the
 * store, restarts the app and taps that package's main-list row. It then reads the printed screen
 * or types menu commands. Between them the tests cover date grouping, the map opened from a state,
 * the web and info menus, the courier filter and the empty view. WithoutStartUpdate switches the
 * start-up update off for each test so the stored states stay as written.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    /// <summary>The app's start-up update is off: it would change the stored states through whatever proxy an earlier test left.</summary>
    public abstract class WithoutStartUpdate : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each test; Dispose turns
        /// the update back on once the test ends.
        /// </summary>
        protected WithoutStartUpdate() => App.settings.startUpdateEnabled = false;

        public void Dispose() => App.settings.startUpdateEnabled = true;
    }

    [Collection("device")]
    public class DetailTests : WithoutStartUpdate
    {
        /// <summary>The store holds only package; the app starts afresh (its list read from the store) and opens it.</summary>
        private static async Task<string> OpenAlone(ClaseDeliverTracker package)
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker> { package });
            await TestDevice.StartApp();
            // Row 0 is the only package, so tapping it opens its detail screen, which is what the
            // caller receives.
            return await TestDevice.Type("item main_list_recyclerView 0");
        }

        [Fact]
        public async Task Detail_GroupsStatesByDate_TapGoesToTheMap_WebAndInfoShowThePackage()
        {
            var parser = new ClaseDeliverAsigna("Shoes", "AS1") { sender = "Ana", receiver = "Luis", timeLastUpdate = new DateTime(2024, 3, 5, 8, 0, 0) };
            parser.estados.Add(new ClaseEstado("Entregado", new DateTime(2024, 3, 4, 14, 0, 0), "Madrid", 40.4, -3.7));
            parser.estados.Add(new ClaseEstado("En reparto", new DateTime(2024, 3, 4, 9, 0, 0), "Toledo", 39.8, -4));
            parser.estados.Add(new ClaseEstado("Admitido", new DateTime(2024, 3, 3, 10, 0, 0), "Sevilla", 37.4, -6));
            string list = await OpenAlone(new ClaseDeliverTracker("Shoes", new List<ClaseDeliverParser> { parser }) { descripcion = "gift" });
            // Each date heading (long form, e.g. "Monday, 04 March 2024") and each quoted state
            // name is located in the printed screen; -1 means it is missing.
            int[] order = new[] { "Monday, 04 March 2024", "\"Entregado\"", "\"En reparto\"", "Sunday, 03 March 2024", "\"Admitido\"" }
                .Select(t => list.IndexOf(t)).ToArray();
            Assert.DoesNotContain(-1, order);
            // The positions must already be ascending: newest date first, and each date's states
            // listed under their heading in the order they were added.
            Assert.Equal(order.Order(), order);

            string map = await TestDevice.Type("item rvListStates 1");
            // Markers and the line run oldest state first: Sevilla (3 March), Toledo, then Madrid.
            Assert.Contains("[map] MapView marker \"Sevilla\" (37.4, -6); marker \"Toledo\" (39.8, -4); marker \"Madrid\" (40.4, -3.7);" +
                " line (37.4, -6) - (39.8, -4) - (40.4, -3.7); camera (39.8, -4) zoom 7", map);

            Assert.Contains("[webView1] WebView http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=AS1", await TestDevice.Type("menu item_web"));
            string info = await TestDevice.Type("menu item_detail_info");
            // The last update time is printed with the culture's short "g" format, so the expected
            // text is built the same way rather than written out.
            foreach (string field in new[] { "[txtSender] TextView \"Ana\"", "[txtReceiver] TextView \"Luis\"", "[txtDesc] TextView \"gift\"", "[txtLastUpdate] TextView \"" + parser.timeLastUpdate.ToString("g") + "\"" })
                Assert.Contains(field, info);
        }

        [Fact]
        public async Task Detail_RowsBoundAgainAsTheListScrolls_TapTheirOwnState()
        {
            var parser = new ClaseDeliverAsigna("Shoes", "AS3");
            parser.estados.Add(new ClaseEstado("Entregado", new DateTime(2024, 3, 5, 14, 0, 0)));
            parser.estados.Add(new ClaseEstado("En reparto", new DateTime(2024, 3, 4, 9, 0, 0), "Sevilla", 37.4, -6));
            parser.estados.Add(new ClaseEstado("Admitido", new DateTime(2024, 3, 3, 10, 0, 0), "Madrid", 40.4, -3.7));
            await OpenAlone(new ClaseDeliverTracker("Shoes", new List<ClaseDeliverParser> { parser }));

            // A scrolling list binds a row again (the second date), or hands a row on to another
            // date (the third date's row takes the first date, whose state has no place).
            async Task<string> BindAndTap(int row, int position)
            {
                await TestDevice.OnUi(() =>
                {
                    // The outer list holds one row per date: here 5, 4 and 3 March, as positions 0
                    // to 2.
                    var list = Android.StandIn.Device.CurrentActivity.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.mRecyclerView);
                    var holder = (ListStateView)list.Holders[row];
                    // Binding an existing holder to a position mimics what scrolling does when it
                    // reuses a row.
                    list.GetAdapter().OnBindViewHolder(holder, position);
                    // Taps the first state in that row's inner list, which opens the map.
                    holder.mLstEstados.TapItem(0);
                    return Task.FromResult(0);
                });
                return await TestDevice.Screen();
            }
            // Row 1 bound again to 4 March: its first state, En reparto, lies at Sevilla, so the
            // camera centres there.
            Assert.Contains("camera (37.4, -6)", await BindAndTap(1, 1));
            // Row 2 now shows 5 March, whose Entregado has no coordinates; the expected camera is
            // still Sevilla's.
            Assert.Contains("camera (37.4, -6)", await BindAndTap(2, 0));
        }

        [Fact]
        public async Task Detail_CourierFilter_ShowsItsEmptyText_AndTheWebTabLoadsItsPage()
        {
            var asigna = new ClaseDeliverAsigna("Regalo", "55555555555");
            asigna.estados.Add(new ClaseEstado("Entregado", new DateTime(2024, 3, 4, 14, 0, 0), "Madrid", 40.4, -3.7));
            // The filter dialog lists this tracker's parsers after row 0: row 1 is the Asigna
            // parser and row 2 is the Correos one.
            await OpenAlone(new ClaseDeliverTracker("Regalo", new List<ClaseDeliverParser> { asigna, new ClaseDeliverCorreosES("Regalo", "RR555555555ES") }));

            // The Correos parser has no states, so choosing it shows the empty text.
            string correos = await TestDevice.Type("menu item_detail_filter", "item rvDetailFilters 2", "button positive");
            Assert.Contains("[txtBaseSwipeLisNoData] TextView \"No tracking information yet\"", correos);

            // Choosing Asigna again makes the web menu load Asigna's page for its own tracking
            // number.
            await TestDevice.Type("menu item_detail_filter", "item rvDetailFilters 1", "button positive");
            Assert.Contains("[webView1] WebView http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=55555555555", await TestDevice.Type("menu item_web"));
        }

        [Fact]
        public async Task Detail_OfAPackageWithNoStates_ShowsTheEmptyView()
        {
            // The package's only parser has no states, so the detail screen falls back to its
            // no-data view.
            string screen = await OpenAlone(new ClaseDeliverTracker("Empty", new List<ClaseDeliverParser> { new ClaseDeliverAsigna("Empty", "AS2") }));

            Assert.Contains("== PackageDetailActivity", screen);
            Assert.Contains("[txtBaseSwipeLisNoData] TextView \"No tracking information yet\"", screen);
        }
    }
}
