/*
 * Checks the app's store against the device the tests run on. The first test checks that
 * initializing it creates the database file inside the data folder set by TestDevice and seeds one
 * carrier setting per known tracker. The second takes a package with one GLS parser, one state and
 * one label through save, read, update and delete. Both tests call InitializeDB first. They share
 * the "device" collection, so xUnit runs them one at a time against the same files.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class StoreTests
    {
        [Fact]
        public void InitializeDB_FillsTheCarrierSettingsWithEveryCarrier()
        {
            ClaseDB.InitializeDB();

            Assert.True(File.Exists(App.dbPath));
            // TestDevice's module initializer points ANDROID_DATA_DIR at a fresh temporary folder,
            // so the database must be created under it and never in a shared location.
            Assert.StartsWith(Environment.GetEnvironmentVariable("ANDROID_DATA_DIR"), App.dbPath);
            var settings = ClaseDB.GetAllDeliversSettings();
            // Equal counts mean exactly one settings row for each tracker in the initial list,
            // with none missing or doubled.
            Assert.Equal(ClaseTrackersList.ListTrackersInit().Count, settings.Count);
            // The fixed name is the parser's class name, and the display name is the carrier's.
            Assert.Contains(settings, s => s.NombreProvFix == "ClaseDeliverGLS" && s.NombreProv == "GLS");
        }

        [Fact]
        public void Package_IsSavedReadBackUpdatedAndDeleted()
        {
            ClaseDB.InitializeDB();
            var parser = new ClaseDeliverGLS("Shoes", "12345678901", "28001");
            var state = new ClaseEstado("Delivered", new DateTime(2024, 3, 5, 14, 7, 9), "Madrid", 40.4, -3.7);
            state.AddCaracteristics(parser.nombreProv, parser.pathImage, parser.providerColorBackground, parser.providerColorForeground, parser.numSeguimiento);
            parser.estados.Add(state);
            var package = new ClaseDeliverTracker("Shoes", new List<ClaseDeliverParser> { parser }) { descripcion = "gift" };
            var label = new ClaseLabel("label-gifts", "Gifts", "#FF0000", "");
            ClaseDB.AddLabel(label);
            package.labels.Add(label);

            ClaseDB.AddDeliver(package);
            ClaseDeliverTracker read = ClaseDB.GetDeliver(package.id);

            Assert.Equal("Shoes", read.nombre);
            Assert.Equal("gift", read.descripcion);
            // The times are compared in the "s" sortable format, which keeps only whole seconds,
            // so the store may drop finer precision.
            Assert.Equal(package.timeStart.ToString("s"), read.timeStart.ToString("s"));
            Assert.Equal(package.datePropModified.ToString("s"), read.datePropModified.ToString("s"));
            ClaseDeliverParser readParser = Assert.Single(read.DeliverTracker);
            // The store must rebuild the concrete parser subclass, not just the base type.
            Assert.IsType<ClaseDeliverGLS>(readParser);
            Assert.Equal(("12345678901", "28001", parser.id), (readParser.numSeguimiento, readParser.codPostal, readParser.id));
            ClaseEstado readState = Assert.Single(readParser.estados);
            Assert.Equal(("Delivered", state.fecha, "Madrid", 40.4, -3.7, "GLS"),
                (readState.estado, readState.fecha, readState.lugar, readState.lugarLat, readState.lugarLong, readState.nombreProv));

            read.nombre = "Boots";
            read.manualDelivered = true;
            ClaseDB.UpdateDeliver(read);
            Assert.Equal(("Boots", true), (ClaseDB.GetDeliver(package.id).nombre, ClaseDB.GetDeliver(package.id).manualDelivered));
            Assert.Equal("label-gifts", Assert.Single(ClaseDB.GetDeliver(package.id).labels).id);

            ClaseDB.DeleteDeliver(package.id);
            // After a delete, GetDeliver is expected to return null rather than throw.
            Assert.Null(ClaseDB.GetDeliver(package.id));
        }
    }
}
