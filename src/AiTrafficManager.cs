/*
 * Holds a public list of PlaneStatus entries, empty when created.
 */
using System.Collections.Generic;
using Vatsim.Vpilot.Plugins;
using VpDataProxy;

namespace VpDataProxy
{
    internal class AiTrafficManager
    {
        public List<PlaneStatus> TrafficList = new List<PlaneStatus>();
    }
}
