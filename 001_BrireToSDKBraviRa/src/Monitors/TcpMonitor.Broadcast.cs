namespace BrireTo.SDK.BraviRa.Monitors
{
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Ioc;
    using BrireTo.SDK.BraviRa.Utilities;
    using BrireTo.SDK.LorvaDex.Utilities;

    public partial class TcpMonitor
    {
        /// <summary>
        /// A numbered monitor over the services of the default container; each meter it finds is
        /// posted to the broadcast collection.
        /// </summary>
        public TcpMonitor(int id, ICollection<MessagePayload> broadcast)
            : this(SimpleIoc.Default.GetInstance<KnownMeterManager>(), SimpleIoc.Default.GetInstance<ILogProvider>(),
                   SimpleIoc.Default.GetInstance<Interface.INetworkStatusInfo>(), SimpleIoc.Default.GetInstance<Interface.IDeviceInfoQueryService>())
        {
            Id = id;
            DeviceFound += (sender, e) =>
            {
                IsFound = true;
                broadcast?.Add(new MessagePayload(this, nameof(DeviceFound), e));
            };
        }

        public int Id { get; }

        /// <summary>
        /// Whether this monitor has found a meter.
        /// </summary>
        public bool IsFound { get; private set; }
    }
}
