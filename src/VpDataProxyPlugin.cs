/*
 * Mirrors the host's aircraft events into TrafficManager's list: each join adds a PlaneStatus, and
 * later events find it by callsign.
 */
using System.Linq;
using Vatsim.Vpilot.Plugins;

namespace VpDataProxy
{
    /// <summary>
    /// vPilotが読み込むプラグイン
    /// </summary>
    public class VpDataProxyPlugin : IPlugin
    {
        /// <summary>
        /// セッション中のトラフィック一覧
        /// </summary>
        internal AiTrafficManager TrafficManager { get; } = new AiTrafficManager();

        /// <summary>
        /// プラグイン名を取得します
        /// </summary>
        public string Name => "VpDataProxy";

        /// <summary>
        /// vPilotのトラフィックの追加・移動・削除をトラフィック一覧に反映します
        /// </summary>
        public void Initialize(IBroker broker)
        {
            // Appends without checking for an existing callsign, so a repeated join leaves
            // duplicates; ongnd and vspeed keep their defaults.
            broker.AircraftAdded += (sender, e) => TrafficManager.TrafficList.Add(new PlaneStatus
            {
                callsign = e.Callsign,
                latitude = e.Latitude,
                longitude = e.Longitude,
                heading = e.Heading,
            });
            broker.AircraftUpdated += (sender, e) =>
            {
                // Updates every entry with this callsign, and does nothing if the callsign is
                // unknown.
                foreach (var plane in TrafficManager.TrafficList.Where(p => p.callsign == e.Callsign))
                {
                    plane.latitude = e.Latitude;
                    plane.longitude = e.Longitude;
                    plane.heading = e.Heading;
                }
            };
            // Removes all entries with this callsign.
            broker.AircraftDeleted += (sender, e) => TrafficManager.TrafficList.RemoveAll(p => p.callsign == e.Callsign);
        }
    }
}
