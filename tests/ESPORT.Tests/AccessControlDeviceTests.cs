/*
 * Drives a card read through the access-control layer: a Device wraps an InnuxReader bound to the
 * ServerInnux singleton, the server is started for it, and T1000.SimulateReading feeds card
 * numbers by reader IP, which must arrive as Reading entries in the static
 * AccessControl.LstReadings bag. The static bags are replaced first so readings from earlier runs
 * are not counted. The shared server is stopped in finally.
 */
using System.Collections.Concurrent;
using Shared.AccessControl.Devices;
using Shared.AccessControl.Devices.DeviceModels;
using Shared.AccessControl.Devices.DeviceModels.Innux;
using TurnstileAPI;
using Xunit;

namespace ESPORT.Tests
{
    public class AccessControlDeviceTests
    {
        [Fact]
        public void ACardAtARegisteredTurnstileBecomesAReadingOfThatDeviceAndAnUnknownOneDoesNot()
        {
            AccessControl.LstReadings = new ConcurrentBag<Reading>();
            AccessControl.LstLogMessages = new ConcurrentBag<string>();
            var device = new Device { id = 7, name = "Torniquete 1", IPV4 = "127.0.0.7", port = "S1" };
            var server = ServerInnux.Instance;
            device.device = new InnuxReader(server) { ReaderIP = device.IPV4, ReaderID = device.id, ReaderPort = InnuxReader.Port.S1 };
            server.AddReaderToList(device);
            server.StartServer(device);
            try
            {
                // The ':' and '-' separators are dropped from the stored identifier while letter
                // case is kept, as the assertion on "04a1B2" shows.
                T1000.SimulateReading("127.0.0.7", "04:a1-B2");
                // A read on the second reader port of the same IP must add nothing, or
                // Assert.Single below fails.
                T1000.SimulateReading("127.0.0.7", "FFFF", secondReader: true);

                Reading reading = Assert.Single(AccessControl.LstReadings);
                Assert.Equal(7, reading.DeviceId);
                Assert.Equal("04a1B2", reading.Identifier);
                Assert.False(reading.Processed);

                // A second turnstile starts the same server again; a card is still one reading.
                var second = new Device { id = 8, name = "Torniquete 2", IPV4 = "127.0.0.8", port = "S1" };
                second.device = new InnuxReader(server) { ReaderIP = second.IPV4, ReaderID = second.id, ReaderPort = InnuxReader.Port.S1 };
                server.AddReaderToList(second);
                server.StartServer(second);
                // The bag is emptied after the second start, so Assert.Single counts only the read
                // at 127.0.0.8. A doubled reading from the restarted server would fail it.
                AccessControl.LstReadings = new ConcurrentBag<Reading>();
                T1000.SimulateReading("127.0.0.8", "0A0B");

                reading = Assert.Single(AccessControl.LstReadings);
                Assert.Equal(8, reading.DeviceId);
            }
            finally
            {
                server.StopServer();
            }
        }
    }
}
