using BrireTo.SDK.BraviRa.Interface;
using ReactiveUI;

namespace BrireTo.SDK.ObviRa.Protocols
{
    /// <summary>
    /// One way to reach meters that the device panel lists: its name, its icon and the monitor that
    /// finds the meters.
    /// </summary>
    public class ConnectionProtocol : ReactiveObject
    {
        private string _name;
        private string _iconResource;
        private IMonitor _connectionMonitor;

        public string Name
        {
            get => _name;
            set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        /// <summary>
        /// The name of the icon's image resource.
        /// </summary>
        public string IconResource
        {
            get => _iconResource;
            set => this.RaiseAndSetIfChanged(ref _iconResource, value);
        }

        public IMonitor ConnectionMonitor
        {
            get => _connectionMonitor;
            set => this.RaiseAndSetIfChanged(ref _connectionMonitor, value);
        }

        public override string ToString() => Name ?? string.Empty;
    }
}
