using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.ObviRa.Connection
{
    /// <summary>
    /// Watches a meter server by its address ("host" or "host:port"; the meters' default port when
    /// none is given): the meter is found while the server answers its status, checked every
    /// <see cref="Interval"/> and on <see cref="Refresh"/>.
    /// </summary>
    public class SoundAdvisorMonitor : MonitorBase
    {
        public static readonly TimeSpan Interval = TimeSpan.FromSeconds(10);

        private readonly Timer _timer;
        private int _checking;

        public SoundAdvisorMonitor(string address, ICollection<MessagePayload> broadcast)
            : base(broadcast)
        {
            if (string.IsNullOrWhiteSpace(address))
                throw new ArgumentException("An address is needed.", nameof(address));

            Address = address.Trim();
            var colon = Address.LastIndexOf(':');
            if (colon > 0 && ushort.TryParse(Address.Substring(colon + 1), out var port))
            {
                Host = Address.Substring(0, colon);
                Port = port;
            }
            else
            {
                Host = Address;
                Port = KnownMeterEntry.DefaultTcpPort;
            }

            _timer = new Timer(_ => Refresh(), null, TimeSpan.Zero, Interval);
        }

        public string Address { get; }

        public string Host { get; }

        public ushort Port { get; }

        public override ConnectionType ConnectionType => ConnectionType.Network;

        public override LogType Logging => LogType.NETWORK;

        public override void Refresh()
        {
            // One check at a time; a check that is due while one runs is skipped.
            if (IsDisposed || Interlocked.Exchange(ref _checking, 1) == 1)
                return;

            Task.Run(async () =>
            {
                try
                {
                    var reachable = await IsReachableAsync();
                    var args = new ConnectionEventArgs
                    {
                        EventType = reachable ? ConnectionEventType.NetworkDeviceFound : ConnectionEventType.NetworkDeviceLost,
                        Message = Address
                    };
                    if (reachable)
                        ReportFound(args, Address);
                    else
                        await ReportLost(args, Address);
                }
                finally
                {
                    Interlocked.Exchange(ref _checking, 0);
                }
            });
        }

        /// <summary>
        /// Asked the way the TCP monitor asks a meter: the server is there when its status names
        /// a known type.
        /// </summary>
        private async Task<bool> IsReachableAsync()
        {
            var query = SimpleIoc.Default.GetInstance<IDeviceInfoQueryService>();
            return await query.GetMeterType(false, $"{Host}:{Port}") != MeterType.Unknown;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
