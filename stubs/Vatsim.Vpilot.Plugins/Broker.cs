// Stand-in for vPilot itself: the broker that vPilot hands a plug-in, raising the session's
// aircraft events when its caller says so.
using System;

namespace Vatsim.Vpilot.Plugins
{
    /// <summary>
    /// Plays vPilot's part: each Raise method raises its event with the given arguments.
    /// </summary>
    public class Broker : IBroker
    {
        public event EventHandler<AircraftAddedEventArgs> AircraftAdded;
        public event EventHandler<AircraftUpdatedEventArgs> AircraftUpdated;
        public event EventHandler<AircraftDeletedEventArgs> AircraftDeleted;

        public void RaiseAircraftAdded(AircraftAddedEventArgs e) => AircraftAdded?.Invoke(this, e);

        public void RaiseAircraftUpdated(AircraftUpdatedEventArgs e) => AircraftUpdated?.Invoke(this, e);

        public void RaiseAircraftDeleted(AircraftDeletedEventArgs e) => AircraftDeleted?.Invoke(this, e);
    }
}
