/*
 * Checks that a carrier parser's Update fetches its carrier's page through the loopback proxy from
 * TestDevice.ServeAsProxy and turns the reply into its states. Each test builds a parser, awaits
 * Update(true), then reads its error code, estados and flags. The "device" collection keeps these
 * tests from running alongside the others, because HttpClient.DefaultProxy and ANDROID_NETWORK are
 * process-wide.
 */
using Classes;
using Xunit;

namespace Packages_Tracker.Tests
{
    [Collection("device")]
    public class CarrierUpdateTests
    {
        /// <summary>
        /// A header row, then two state rows with "dd/MM/yyyy - HH:mm" dates; only the two state
        /// rows should become states.
        /// </summary>
        private const string AsignaPage =
            "<table><tr><th>Estado</th><th>Fecha</th></tr>" +
            "<tr><td><strong>En reparto</strong></td><td>04/03/2024 - 09:30</td></tr>" +
            "<tr><td><strong>Entregado</strong></td><td>05/03/2024 - 14:07</td></tr></table>";

        [Fact]
        public async Task Update_TurnsTheCarriersPageIntoStates()
        {
            List<string> requested = TestDevice.ServeAsProxy(AsignaPage);
            var parser = new ClaseDeliverAsigna("Book", "AS123");

            await parser.Update(true);

            Assert.Equal(0, parser.error);
            Assert.Contains("http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=AS123", requested);
            Assert.Equal(new[] { "En reparto", "Entregado" }, parser.estados.Select(e => e.estado));
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), parser.estados[1].fecha);
            // The first listed state is expected as the current one, while entregado is still set.
            Assert.Equal("En reparto", parser.GetClaseEstadoActual().estado);
            Assert.True(parser.entregado);
            Assert.False(parser.isUpdating);
        }

        [Fact]
        public async Task Update_OfAJsonService_AsksForThePackagesOwnNumber()
        {
            var heads = new List<string>();
            // heads receives each request's head followed by its body; the reply holds a single
            // record.
            TestDevice.ServeAsProxy("{\"d\":{\"Data\":[{\"LongDate\":\"March 4, 2024 2:00 PM\",\"Notes\":\"Delivered\",\"City\":\"Dallas\",\"State\":\"TX\"}]}}", heads);
            var parser = new ClaseDeliverEcho("Desk", "A123456789012345");

            await parser.Update(true);

            Assert.Equal(0, parser.error);
            // Exactly one request is made, and its body ends with the tracking number given as
            // loadGuid.
            Assert.EndsWith("{\"loadGuid\":\"A123456789012345\"}", Assert.Single(heads));
            Assert.Equal("Delivered", Assert.Single(parser.estados).estado);
        }

        [Fact]
        public async Task Update_WithNoNetwork_SetsErrorMinus2AndKeepsTheStates()
        {
            var parser = new ClaseDeliverAsigna("Book", "AS123");
            parser.estados.Add(new ClaseEstado("En reparto", new DateTime(2024, 3, 4)));
            // "off" makes the device report no network; the finally puts "on" back even if Update
            // throws, so later tests still have a network.
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "off");
            try
            {
                await parser.Update(true);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", "on");
            }

            Assert.Equal(-2, parser.error);
            // A failed update leaves the states added before the call untouched.
            Assert.Equal("En reparto", Assert.Single(parser.estados).estado);
        }
    }
}
