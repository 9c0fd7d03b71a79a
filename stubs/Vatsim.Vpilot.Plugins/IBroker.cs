// Stand-in for vPilot's plug-in SDK: vPilot's side of the session as a plug-in sees it.
namespace Vatsim.Vpilot.Plugins
{
    /// <summary>
    /// What vPilot hands a plug-in at its start.
    /// </summary>
    public interface IBroker
    {
    }
}
