// Stand-in for vPilot's plug-in SDK: the arguments of the broker's aircraft events.
using System;

namespace Vatsim.Vpilot.Plugins
{
    /// <summary>
    /// An aircraft that has joined the session, where it is and where it heads.
    /// </summary>
    public class AircraftAddedEventArgs : EventArgs
    {
        public string Callsign { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Heading { get; set; }
    }

    /// <summary>
    /// An aircraft's new position and heading.
    /// </summary>
    public class AircraftUpdatedEventArgs : EventArgs
    {
        public string Callsign { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Heading { get; set; }
    }

    /// <summary>
    /// An aircraft that has left the session.
    /// </summary>
    public class AircraftDeletedEventArgs : EventArgs
    {
        public string Callsign { get; set; }
    }
}
