using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class MainListTests
    {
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
            Assert.Contains("No packages", await TestDevice.StartApp());

            StorePackage("Shoes", "AS1", ("En reparto", new DateTime(2024, 3, 4)));
            string screen = await TestDevice.StartApp();

            Assert.Contains("[mainListTxtNombre] TextView \"Shoes\"", screen);
            Assert.Contains("[mainListTxtProv] TextView \"Asigna\"", screen);
            Assert.Contains("\"En reparto\"", screen);
            Assert.DoesNotContain("No packages", screen);
        }
    }
}
