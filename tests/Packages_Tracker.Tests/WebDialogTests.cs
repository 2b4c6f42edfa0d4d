/*
 * Tests carriers whose tracking data arrives through an in-app web dialog, with TestDevice's proxy
 * serving every carrier page. The first test checks that an update with no activity fails without
 * holding the dialog. It then checks that the next update parses the served table into one state,
 * copies the tracking number and closes the dialog. The second test checks that a captcha carrier
 * asks with an empty box and posts the typed answer. The third test drives the same carrier from
 * the main list and expects its row to show the state, then an error icon when the page holds no
 * table.
 */
using Android.StandIn;
using AndroidX.Fragment.App;
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class WebDialogTests
    {
        [Fact]
        public async Task CarrierWaitingOnTheWebDialog_GetsThePagesResultBack()
        {
            TestDevice.ServeAsProxy("<div class=\"order_big_info\"><table><tr><th>Time</th><th>Place</th><th>State</th></tr>" +
                "<tr><td>05.03.2024 um 14:20 Uhr</td><td>shanghai</td><td>arrived at hub</td></tr></table></div>");
            var parser = new ClaseDeliverWeLogistics("Desk", "WE123");

            await TestDevice.OnUi(async () =>
            {
                // With no screen to show the dialog on, the update fails and leaves the dialog free for the next one.
                App.currentActivity = null;
                // Both updates run inside one UI-thread action, so the second starts only after
                // the first has returned.
                await parser.Update(true);
                App.currentActivity = Device.Launch(typeof(FragmentActivity));
                await parser.Update(true);
                // WaitAsync stops the test after 30 s instead of hanging if an update never
                // completes.
                return Device.OpenDialog;
            }).WaitAsync(TimeSpan.FromSeconds(30));

            // States are added once the page has been read, which can come after Update returns,
            // so the test polls for them.
            Assert.True(await TestDevice.WaitFor(() => parser.estados.Count > 0));
            ClaseEstado state = Assert.Single(parser.estados);
            Assert.Equal(("arrived at hub", new DateTime(2024, 3, 5, 14, 20, 0)), (state.estado, state.fecha));
            // The tracking number is expected on the clipboard once the dialog has been used.
            Assert.Equal("WE123", Device.ClipboardText);
            Assert.Null(Device.OpenDialog);
        }

        [Fact]
        public async Task CaptchaCarrier_AsksWithAnEmptyBox_AndSendsTheTypedAnswer()
        {
            // Every request, page or image alike, gets the same short body, and the returned list
            // records each requested URL.
            List<string> requested = TestDevice.ServeAsProxy("GIF89a");
            var parser = new ClaseDeliverTaiwanPost("Lamp", "TW123");
            await TestDevice.OnUi(async () =>
            {
                App.currentActivity = Device.Launch(typeof(FragmentActivity));
                await parser.Update(true);
                return 0;
            });

            Assert.True(await TestDevice.WaitFor(() => Device.OpenDialog != null));
            // The pattern requires the EditText line to end with no quoted text, meaning the
            // captcha box starts empty.
            Assert.Matches(@"\[txtCaptcha\] EditText\r?\n", await TestDevice.Screen());
            await TestDevice.Type("type txtCaptcha 7K3P", "button positive");
            // Posting the typed answer is seen as a request to the EsoafDispatcher path; the test
            // polls because the send happens after the dialog closes.
            Assert.True(await TestDevice.WaitFor(() => requested.Any(u => u.EndsWith("/pstmail/EsoafDispatcher"))));
        }

        [Fact]
        public async Task WebDialogCarrierInTheList_ItsRowShowsWhatThePageGave_StatesOrError()
        {
            ClaseDB.InitializeDB();
            ClaseDB.UpdateAllDelivers(new List<ClaseDeliverTracker>());
            ClaseDB.AddDeliver(new ClaseDeliverTracker("Desk", new List<ClaseDeliverParser> { new ClaseDeliverWeLogistics("Desk", "WE123") }));
            // Turning off the update at start means only the refreshes below fetch pages; finally
            // turns it back on for later tests.
            App.settings.startUpdateEnabled = false;
            try
            {
                await TestDevice.StartApp();
                TestDevice.ServeAsProxy("<div class=\"order_big_info\"><table><tr><th>Time</th><th>Place</th><th>State</th></tr>" +
                    "<tr><td>05.03.2024 um 14:20 Uhr</td><td>shanghai</td><td>arrived at hub</td></tr></table></div>");
                await TestDevice.Type("refresh main_list_swipe");
                Assert.True(await TestDevice.WaitFor(() => DeviceHost.Screen.Print().Contains("[mainListTxtEstado] TextView \"arrived at hub\"")));

                // This page has no tracking table, so the refresh is expected to mark the row with
                // the error image.
                TestDevice.ServeAsProxy("<p>No such parcel</p>");
                await TestDevice.Type("refresh main_list_swipe");
                Assert.True(await TestDevice.WaitFor(() => DeviceHost.Screen.Print().Contains("[mainListImgError]")));
            }
            finally
            {
                App.settings.startUpdateEnabled = true;
            }
        }
    }
}
