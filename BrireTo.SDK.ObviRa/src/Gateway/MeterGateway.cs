using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Gateway
{
    /// <summary>
    /// The application's side of the meters: its configuration and the meter models made so far.
    /// </summary>
    public class MeterGateway : IAsyncInitialization
    {
        private readonly object _lock = new object();
        private readonly List<IMeterModel> _meters = new List<IMeterModel>();

        public MeterGateway(IPersistenceManager options)
        {
            ConfigurationHandler = new GatewayConfigurationHandler(options);
            Initialization = ConfigurationHandler.LoadAsync();
        }

        /// <summary>
        /// Completes when the configuration is loaded.
        /// </summary>
        public Task Initialization { get; }

        public GatewayConfigurationHandler ConfigurationHandler { get; }

        /// <summary>
        /// The meter models the gateway knows, in the order they were added.
        /// </summary>
        public IReadOnlyList<IMeterModel> Meters
        {
            get
            {
                lock (_lock)
                {
                    return _meters.ToList();
                }
            }
        }

        /// <summary>
        /// Adds the meter model unless the gateway has it already.
        /// </summary>
        public void AddMeter(IMeterModel meter)
        {
            if (meter == null)
                return;

            lock (_lock)
            {
                if (!_meters.Contains(meter))
                    _meters.Add(meter);
            }
        }

        public bool RemoveMeter(IMeterModel meter)
        {
            lock (_lock)
            {
                return _meters.Remove(meter);
            }
        }
    }
}
