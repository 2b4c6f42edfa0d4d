/*
 * Checks that the carrier registry and the carrier classes agree: every ClaseDeliverParser
 * subclass except ClaseDeliverAuto must appear among the keys of ListTrackersInit, and GetItem
 * must build an instance of exactly the class its key names. A second test updates a web-only
 * carrier and expects a tracking page URL and no states.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class CarrierRegistryTests
    {
        [Fact]
        public void EveryCarrierOfTheApp_IsCreatedByItsKey()
        {
            // Reflection over the app assembly finds every carrier class; ClaseDeliverAuto is left
            // out because it isn't among the keys.
            var carrierTypes = typeof(ClaseDeliverParser).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ClaseDeliverParser)) && t.Name != "ClaseDeliverAuto").ToList();
            var keys = ClaseTrackersList.ListTrackersInit().Select(c => c.NombreProvFix).ToList();

            Assert.True(keys.Count > 300);
            // Comparing the two sorted lists fails on a missing key, an extra class or a duplicate
            // key alike, because the counts must match as well.
            Assert.Equal(carrierTypes.Select(t => t.Name).OrderBy(n => n), keys.OrderBy(n => n));
            foreach (string key in keys)
            {
                ClaseDeliverParser carrier = ClaseTrackersList.GetItem(key);
                Assert.Equal(key, carrier.GetType().Name);
                Assert.Equal(key, carrier.nombreProvFix);
                Assert.False(string.IsNullOrEmpty(carrier.nombreProv), key);
            }
            // An unknown key yields null rather than an exception.
            Assert.Null(ClaseTrackersList.GetItem("ClaseDeliverNobody"));
        }

        [Fact]
        public async Task WebOnlyCarrier_GivesItsTrackingPage()
        {
            ClaseDeliverParser carrier = ClaseTrackersList.GetItem("ClaseDeliverAustraliaPost");
            carrier.InsertData("Parcel", "AB123456789AU", "", DateTime.Now, "", "", "", "", "", "", "");

            await carrier.Update(true);

            Assert.True(carrier.onlyWeb);
            Assert.Contains("auspost.com.au", carrier.urlToNavigate);
            Assert.Empty(carrier.estados);
        }
    }
}
