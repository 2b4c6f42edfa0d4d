/*
 * Checks number detection for an eleven-digit number: GetAutoParsersDB gives the offered carrier
 * entries, GetAutoParsers builds parsers in the same order, and RegexNumbers.GetAutoParsers
 * returns the same display names. A package made from all detected parsers is then stored and read
 * back to check each carrier is kept in that order.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class DetectionTests
    {
        [Fact]
        public void Detection_OffersEveryMatchingCarrier_InTheCodesOrder_AndEachIsSavedWithAPackage()
        {
            ClaseDB.InitializeDB();
            var auto = new ClaseDeliverAuto();

            var offered = auto.GetAutoParsersDB("12345678901");
            var parsers = auto.GetAutoParsers("12345678901");

            // Only the head of the list is pinned and GLS is checked just for membership, so the
            // test doesn't fix the full list or its length.
            Assert.Equal(new[] { "ClaseDeliver17Post", "ClaseDeliverAsigna", "ClaseDeliverBluedart" }, offered.Take(3).Select(c => c.NombreProvFix));
            Assert.Contains(offered, c => c.NombreProvFix == "ClaseDeliverGLS");
            Assert.Equal(offered.Select(c => c.NombreProvFix), parsers.Select(p => p.nombreProvFix));
            Assert.Equal(offered.Select(c => c.NombreProv), RegexNumbers.GetAutoParsers("12345678901"));
            // A string that matches no number pattern gives an empty list.
            Assert.Empty(auto.GetAutoParsersDB("@@"));
            Assert.Equal("ClaseDeliverAustrianPost", Assert.Single(auto.GetAutoParsersDB("RR123456789AT")).NombreProvFix);

            var package = new ClaseDeliverTracker("Lamp", parsers.ToList());
            // Every parser gets the same name and number, as the add screen would give them,
            // before the package is stored.
            foreach (var parser in package.DeliverTracker)
                parser.InsertData("Lamp", "12345678901", "", DateTime.Now, "", "", "", "", "", "", "");
            ClaseDB.AddDeliver(package);

            Assert.Equal(offered.Select(c => c.NombreProvFix), ClaseDB.GetDeliver(package.id).DeliverTracker.Select(p => p.nombreProvFix));
        }
    }
}
