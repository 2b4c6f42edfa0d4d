/*
 * Tests backup, restore and sync between devices. The first test fills the store and keeps its
 * serialized text. It then runs a Google Drive backup through TestDevice's loopback proxy to check
 * the stored token is sent. Next it empties the store, writes the text back, runs a restore from
 * the settings screen and expects identical text. The second test calls the fragment's private
 * merge method through reflection, with a server list and a server sync record that names a
 * deleted id. The third test tries the cloud logins with the network off and then on, with no
 * account. It then checks the logs and the screen, and it undoes the pro purchase in finally.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.OS;
using Android.StandIn;
using AndroidX.AppCompat.App;
using Classes;
using Plugin.InAppBilling;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class SyncTests
    {
        /// <summary>
        /// The tracker is returned unsaved and has one Asigna parser holding a single "En reparto"
        /// state; callers decide whether to store it.
        /// </summary>
        private static ClaseDeliverTracker Package(string name, string number)
        {
            var parser = new ClaseDeliverAsigna(name, number);
            parser.estados.Add(new ClaseEstado("En reparto", new DateTime(2024, 3, 4, 9, 30, 0)));
            return new ClaseDeliverTracker(name, new List<ClaseDeliverParser> { parser });
        }

        /// <summary>
        /// Serializing with the known parser types lets lists of trackers be compared as text,
        /// which compares every field instead of counts.
        /// </summary>
        private static string AsText(List<ClaseDeliverTracker> delivers) =>
            IO.LoadDataToString(IO.IOFileTypes.Delivers, delivers, ClaseTrackersList.GetKnownTypes());

        [Fact]
        public async Task Backup_OfTheStore_RestoresTheSamePackages()
        {
            ClaseDB.InitializeDB();
            // The stored packages are replaced with none, so the store holds only the two packages
            // added below.
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            ClaseDB.AddDeliver(Package("Shoes", "AS1"));
            ClaseDB.AddDeliver(Package("Lamp", "AS2"));
            List<ClaseDeliverTracker> before = IO.LoadDataDelivers();
            string text = AsText(before);

            // Google Drive after a restart: the backup signs in with the stored token before its calls.
            await TestDevice.StartApp();
            App.gDriveClient.AccessToken = "stored-token";
            // The last access is written as the current UTC time in the invariant culture, so the
            // text doesn't depend on the machine's locale.
            App.settings.gdriveTokenLastAccess = DateTimeOffset.UtcNow.ToString("MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
            // Nulling the private cached client forces the backup to build a new one from the
            // stored token, as after a restart.
            typeof(App).GetField("mGDriveClient", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            var heads = new List<string>();
            // Every request through the proxy gets "{}", and heads receives each request's head
            // plus body.
            TestDevice.ServeAsProxy("{}", heads);
            await ClaseBackupSync.DoBackup(SyncProvider.GDrive);
            Assert.NotEmpty(heads);
            // heads is copied first because the proxy's handler tasks can still be adding to it
            // while the assertion runs; every request must carry the bearer header.
            Assert.All(heads.ToList(), h => Assert.Contains("Authorization: Bearer stored-token\r\n", h));

            // The store is emptied and only the snapshot file is written, so the restore has to
            // bring the packages back from that file.
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            IO.SaveDataFromString(IO.IOFileTypes.Delivers, text);
            // Clearing the in-memory collection makes the restore rebuild it instead of the old
            // list passing the check.
            App.deliverCollection = null;
            await TestDevice.OnUi(() =>
            {
                // The restore runs on the UI thread with a freshly launched settings detail
                // activity.
                ClaseRestore.RestoreData((AppCompatActivity)Device.Launch(typeof(SettingsActivityDetail)), new Bundle());
                return Task.FromResult(0);
            });

            List<ClaseDeliverTracker> restored = App.deliverCollection.ToOriginalList();
            // This is reset so later tests start from the store and not from this test's
            // collection.
            App.deliverCollection = null;
            Assert.Equal(text, AsText(restored));
        }

        [Fact]
        public void SyncFromAnotherDevice_AddsItsNewPackage_DropsTheDeletedOne_KeepsTheNewerCopy()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            ClaseDeliverTracker kept = Package("Shoes", "AS1"), deleted = Package("Lamp", "AS2"), added = Package("Desk", "AS3");
            ClaseDB.AddDeliver(kept);
            ClaseDB.AddDeliver(deleted);
            var serverKept = new ClaseDeliverTracker(kept) { nombre = "Boots", datePropModified = kept.datePropModified.AddMinutes(5) };
            // A round trip through text makes the server list a set of objects read from text, as
            // a download gives.
            var server = (List<ClaseDeliverTracker>)IO.LoadFromData(AsText(new List<ClaseDeliverTracker> { serverKept, added }),
                typeof(List<ClaseDeliverTracker>), ClaseTrackersList.GetKnownTypes());
            var serverSync = new ClaseSync("other", "1", false) { Fecha = DateTime.Now };
            serverSync.InitSync();
            // This records that the other device deleted Lamp, so the merge must drop it from the
            // local list.
            serverSync.UpdateDeletedElements(new List<string> { deleted.id });
            // The sync record is also round-tripped through its serialized form before use.
            serverSync = (ClaseSync)IO.LoadFromData(IO.LoadDataToString(IO.IOFileTypes.Sync, serverSync, null), typeof(ClaseSync));
            App.syncState = new ClaseSync("this", "1", false);

            // The private instance method is invoked on an uninitialized fragment, with no
            // constructor run, so the merge runs without any screen.
            var merged = (List<ClaseDeliverTracker>)typeof(MainActivityFragment)
                .GetMethod("SyncCompareElements", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(RuntimeHelpers.GetUninitializedObject(typeof(MainActivityFragment)),
                    new object[] { App.syncState, serverSync, IO.LoadDataDelivers(), server, serverSync.DeletedElements });

            // The expected order is the kept package first and then the added one; Lamp is gone
            // and kept carries the server's name.
            Assert.Equal(new[] { (kept.id, "Boots"), (added.id, "Desk") }, merged.Select(d => (d.id, d.nombre)));
            // The merge must also write the server-only package into the local store.
            Assert.Equal("AS3", ClaseDB.GetDeliver(added.id).DeliverTracker[0].numSeguimiento);
        }

        [Fact]
        public async Task SignIn_WithNoAccount_EndsInTheLoggedError_AndThePageStillOffersSignIn()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            // A WebProxy with no address undoes any proxy an earlier test installed through
            // ServeAsProxy.
            HttpClient.DefaultProxy = new System.Net.WebProxy();
            CrossInAppBilling.SetPurchased(App.storePro);
            try
            {
                await TestDevice.StartApp();
                // The purchase marked above takes effect in the running app only after the
                // purchases are checked again on the UI thread.
                await TestDevice.OnUi(() => { App.CheckStorePurchases(App.currentActivity); return Task.FromResult(0); });
                await TestDevice.Type("menu menuMainSettings", "click btnSettingsSync");
                // The sync log is cleared so the assertions below see only this test's entries.
                App.errorLogs.Remove(App.errorSB.Sync);
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
                try
                {
                    await TestDevice.Type("click btnSyncODLogin", "click btnSyncGDLogin");
                }
                finally
                {
                    // The network is switched back on in finally even if typing throws, so later
                    // tests keep their network.
                    Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
                }
                // With the network off, both clicks must not reach a login call at all.
                Assert.DoesNotContain("LoginAsync", App.GetLog(App.errorSB.Sync));

                await TestDevice.Type("click btnSyncODLogin", "click btnSyncGDLogin");
                // The login runs asynchronously, so the test polls for up to 5 s until the error
                // marker appears in the log.
                Assert.True(await TestDevice.WaitFor(() => App.GetLog(App.errorSB.Sync).Contains("[ERROR] ShowHideLayoutsLogin")));
                string screen = await TestDevice.Screen();

                Assert.Contains("ERROR: LoginAsync Error OD", App.GetLog(App.errorSB.Sync));
                Assert.Contains("ERROR: LoginAsync OneDrive: False", App.GetLog(App.errorSB.Sync));
                // A failed login must leave both providers marked as not logged in.
                Assert.False(App.settings.onedriveLogin || App.settings.gdriveLogin);
                Assert.Contains("[progressODLogin] ProgressBar (invisible)", screen);
                Assert.Contains("[progressGDLogin] ProgressBar (invisible)", screen);
                // The page must still offer sign-in, so the OneDrive logout button must not
                // appear.
                Assert.DoesNotContain("btnSyncODLogout", screen);
            }
            finally
            {
                // The pro purchase is consumed and re-checked in finally, so later tests run
                // without pro.
                await CrossInAppBilling.Current.ConsumePurchaseAsync(App.storePro, "");
                await TestDevice.OnUi(() => { App.CheckStorePurchases(App.currentActivity); return Task.FromResult(0); });
            }
        }
    }
}
