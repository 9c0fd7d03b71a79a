/*
 * Drives the plug-in through the broker's events: two aircraft join, then one moves and the other
 * leaves.
 */
using Vatsim.Vpilot.Plugins;
using Xunit;

namespace VpDataProxy.Tests
{
    public class PluginTests
    {
        [Fact]
        public void Initialize_KeepsTheSessionTraffic()
        {
            var broker = new Broker();
            var plugin = new VpDataProxyPlugin();
            plugin.Initialize(broker);

            broker.RaiseAircraftAdded(new AircraftAddedEventArgs { Callsign = "JAL123", Latitude = 35.5, Longitude = 139.8, Heading = 337 });
            broker.RaiseAircraftAdded(new AircraftAddedEventArgs { Callsign = "ANA456", Latitude = 34.8, Longitude = 135.4, Heading = 316 });
            // The update is matched by callsign and replaces latitude, longitude and heading.
            broker.RaiseAircraftUpdated(new AircraftUpdatedEventArgs { Callsign = "JAL123", Latitude = 35.6, Longitude = 139.7, Heading = 157 });
            broker.RaiseAircraftDeleted(new AircraftDeletedEventArgs { Callsign = "ANA456" });

            // Only the first aircraft should remain, holding the position and heading from its
            // update rather than from its join.
            var plane = Assert.Single(plugin.TrafficManager.TrafficList);
            Assert.Equal(new object[] { "JAL123", 35.6, 139.7, 157.0 },
                new object[] { plane.callsign, plane.latitude, plane.longitude, plane.heading });
        }
    }
}
