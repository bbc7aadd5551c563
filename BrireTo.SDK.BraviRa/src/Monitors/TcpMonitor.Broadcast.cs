namespace BrireTo.SDK.BraviRa.Monitors
{
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Ioc;
    using BrireTo.SDK.BraviRa.Utilities;
    using BrireTo.SDK.LorvaDex.Utilities;

    public partial class TcpMonitor
    {
        /// <summary>
        /// A numbered monitor over the services of the default container, scanning from the
        /// start; each meter it finds or loses is posted to the broadcast collection.
        /// </summary>
        public TcpMonitor(int id, ICollection<MessagePayload> broadcast)
            : this(SimpleIoc.Default.GetInstance<KnownMeterManager>(), SimpleIoc.Default.GetInstance<ILogProvider>(),
                   SimpleIoc.Default.GetInstance<Interface.INetworkStatusInfo>(), SimpleIoc.Default.GetInstance<Interface.IDeviceInfoQueryService>())
        {
            Id = id;
            DeviceFound += (sender, e) =>
            {
                IsFound = true;
                Post(broadcast, new MessagePayload(this, nameof(DeviceFound), e));
            };
            DeviceLost += (sender, e) =>
            {
                lock (_lock)
                {
                    IsFound = _deviceMap.Count > 0;
                }
                Post(broadcast, new MessagePayload(this, nameof(DeviceLost), e));
                return System.Threading.Tasks.Task.CompletedTask;
            };
            ScanLoop();
        }

        public int Id { get; }

        private static void Post(ICollection<MessagePayload> broadcast, MessagePayload message)
        {
            if (broadcast == null)
                return;
            lock (broadcast)
            {
                broadcast.Add(message);
            }
        }

        /// <summary>
        /// Whether this monitor has found a meter that still answers.
        /// </summary>
        public bool IsFound { get; private set; }
    }
}
