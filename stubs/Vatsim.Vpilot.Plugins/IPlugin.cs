// Stand-in for vPilot's plug-in SDK: the interface that vPilot looks for in a plug-in DLL.
namespace Vatsim.Vpilot.Plugins
{
    /// <summary>
    /// A plug-in that vPilot loads and starts.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// The plug-in's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Called once by vPilot after loading, with the broker of its session.
        /// </summary>
        void Initialize(IBroker broker);
    }
}
