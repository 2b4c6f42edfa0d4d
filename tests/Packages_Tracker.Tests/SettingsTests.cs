/*
 * Checks settings pages against what the app then shows or stores: general options that change the
 * main list, hiding a carrier from the add screen, the background log page, and the store page
 * with nothing bought. The class derives from WithoutStartUpdate, so its tests run with that
 * base's setup. Each test restores in finally the settings or carrier flag it changed, since
 * App.settings and the database are shared by the whole device collection.
 */
using Classes;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class SettingsTests : WithoutStartUpdate
    {
        /// <summary>
        /// Builds a package already delivered: entregadoFromDB is set and its single "Entregado"
        /// state carries the given time.
        /// </summary>
        private static ClaseDeliverTracker Delivered(string name, string number, DateTime when)
        {
            var parser = new ClaseDeliverAsigna(name, number) { entregadoFromDB = true };
            parser.estados.Add(new ClaseEstado("Entregado", when));
            return new ClaseDeliverTracker(name, new List<ClaseDeliverParser> { parser });
        }

        [Fact]
        public async Task General_DaysAndSwitchStay_AndTheMainListFollowsThem()
        {
            ClaseDB.InitializeDB();
            // UpdateAllDelivers replaces the whole store with two delivered packages, one three
            // days old and one from now.
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker> { Delivered("Old", "AS1", DateTime.Now.AddDays(-3)), Delivered("Fresh", "AS2", DateTime.Now) });
            App.settings.listElementVisible = 3; // not delivered or delivered in the last days
            try
            {
                // With the day limit the finally block restores to 3, Old still shows and tracking
                // numbers are hidden.
                string before = await TestDevice.StartApp();
                Assert.Contains("\"Old\"", before);
                Assert.DoesNotContain("mainListTxtNumSeg", before);

                // Entry 0 of the day list chooses "1 day" and the switch turns numbers on; leaving
                // and reopening the page checks both were kept.
                string general = await TestDevice.Type("menu menuMainSettings", "click btnSettingsGeneral", "item txtDelivNumDaysText 0",
                    "click chkListElementsShowNumSeg", "back", "click btnSettingsGeneral");
                Assert.Contains("[txtDelivNumDaysText] MaterialAutoCompleteTextView \"1 day\"", general);
                Assert.Contains("[chkListElementsShowNumSeg] MaterialSwitch [x]", general);

                // Back on the list, Old is outside the one-day window while Fresh shows its number
                // AS2.
                string after = await TestDevice.Type("back", "back");
                Assert.Contains("[mainListTxtNumSeg] TextView \"AS2\"", after);
                Assert.DoesNotContain("\"Old\"", after);
            }
            finally
            {
                App.settings.listElementVisible = 0;
                App.settings.listElementJustDeliveredDays = 3;
                App.settings.listElementNumSegVisible = false;
            }
        }

        [Fact]
        public async Task HiddenCarrier_IsNotOfferedWhenAddingAPackage()
        {
            ClaseDB.InitializeDB();
            try
            {
                await TestDevice.StartApp();
                string list = await TestDevice.Type("menu menuMainSettings", "click btnSettingsProv");
                // Splitting the text before Asendia's name on the row marker gives one piece more
                // than the markers, and Asendia's own marker is among them, so subtracting 2 gives
                // its zero-based row: as the third row, 3 markers give 4 pieces, index 2.
                int asendia = list.Substring(0, list.IndexOf("TextView \"Asendia\"")).Split("[txtSettingsProvider]").Length - 2;

                // Tapping the row unchecks Asendia's box.
                Assert.Matches("\"Asendia\"\\s+\\[chkSettingsProvider\\] CheckBox \\[ \\]", await TestDevice.Type("item rvwSettingsDeliverList " + asendia));
                string offered = await TestDevice.Type("back", "back", "click main_list_fab_add", "type txtSearchProvider Asendia");
                // A carrier with a similar name is still offered, so only the hidden one is gone.
                Assert.Contains("[txtDeliver] TextView \"Asendia UK\"", offered);
                Assert.DoesNotContain("[txtDeliver] TextView \"Asendia\"", offered);
            }
            finally
            {
                // Puts Asendia back to shown for later tests.
                ClaseDB.UpdateDeliverSettings("ClaseDeliverAsendia", true);
            }
        }

        [Fact]
        public async Task BackgroundLog_ListsTheStoredEntries_ClearEmptiesIt()
        {
            ClaseDB.InitializeDB();
            // The entry is written straight into btLogDB with SQLite, so the page must show rows
            // it didn't write itself.
            using (var db = new SqliteConnection("Filename=" + App.dbPath))
            {
                db.Open();
                new SqliteCommand("INSERT INTO btLogDB (Date, Text) VALUES ('2024-03-05 08:00:00', 'sync done')", db).ExecuteNonQuery();
            }
            await TestDevice.StartApp();

            string log = await TestDevice.Type("menu menuMainSettings", "click btnSettingsBTLog");
            Assert.Contains("[txtBTLogDate] TextView \"2024-03-05 08:00:00\"", log);
            Assert.Contains("[txtBTLogText] TextView \"sync done\"", log);

            // After clearing and reopening, the list is shown with no log rows.
            string empty = await TestDevice.Type("click btnClearBTLog", "click btnSettingsBTLog");
            Assert.Contains("[rcViewBTLog] RecyclerView", empty);
            Assert.DoesNotContain("txtBTLog", empty);
        }

        [Fact]
        public async Task Store_ListsTheProductsNotPurchased_AndAPurchaseAttemptLeavesProLocked()
        {
            await TestDevice.StartApp();

            string store = await TestDevice.Type("menu menuMainSettings", "click btnSettingsStore");
            // All three buy buttons and no acquired section mean nothing counts as bought.
            foreach (string buy in new[] { "btnStoreFreeStoreAdselBuy", "btnStoreFreeStoreAdselSyncBuy", "btnStoreFreeStoreDonateCoffeeBuy" })
                Assert.Contains("[" + buy + "] Button", store);
            Assert.DoesNotContain("Acquired] LinearLayout", store);

            // The purchase attempt leaves the buy button in place and pro off.
            string after = await TestDevice.Type("click btnStoreFreeStoreAdselSyncBuy");
            Assert.Contains("[btnStoreFreeStoreAdselSyncBuy] Button", after);
            Assert.DoesNotContain("Acquired] LinearLayout", after);
            Assert.False(App.settings.isLocalProEnabled);
            // Without pro the swipe switch is shown disabled.
            Assert.Contains("[chkSwipe] MaterialSwitch [x] \"Swipe actions in the list\" (disabled)", await TestDevice.Type("back", "click btnSettingsGeneral"));
            int swipeLeft = App.settings.listElementSwipeLeft;
            // The update entry for the left swipe is disabled, and choosing it leaves the setting
            // unchanged.
            Assert.Contains("\"Update\" (disabled)", await TestDevice.Type("item txtSwipeLeftText 2"));
            Assert.Equal(swipeLeft, App.settings.listElementSwipeLeft);

            // Without the sync purchase sign-in is disabled, the buy button shows, and none of the
            // sync layouts or backup controls appear.
            string sync = await TestDevice.Type("back", "click btnSettingsSync");
            Assert.Contains("[btnSyncODLogin] Button \"Sign in\" (disabled)", sync);
            Assert.Contains("[btnSyncBuy] Button", sync);
            foreach (string hidden in new[] { "layoutSyncOD", "layoutSyncGD", "btnODDoBackup", "btnRestoreBackupGD", "chkBackupODAuto", "btnSyncODLogout", "progresODOper" })
                Assert.DoesNotContain(hidden, sync);
        }
    }
}
