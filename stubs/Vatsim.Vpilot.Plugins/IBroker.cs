// Stand-in for vPilot's plug-in SDK: vPilot's side of the session as a plug-in sees it.
using System;

namespace Vatsim.Vpilot.Plugins
{
    /// <summary>
    /// What vPilot hands a plug-in at its start.
    /// </summary>
    public interface IBroker
    {
        /// <summary>
        /// An aircraft has joined the session.
        /// </summary>
        event EventHandler<AircraftAddedEventArgs> AircraftAdded;

        /// <summary>
        /// An aircraft of the session has moved.
        /// </summary>
        event EventHandler<AircraftUpdatedEventArgs> AircraftUpdated;

        /// <summary>
        /// An aircraft has left the session.
        /// </summary>
        event EventHandler<AircraftDeletedEventArgs> AircraftDeleted;
    }
}
