using System;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// A meter found or lost by a monitor: where it was seen, what it is and, for a meter reached
    /// through a daemon, its connection.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs()
        {
        }

        /// <summary>
        /// Describes the meter behind <paramref name="connection"/>.
        /// </summary>
        public ConnectionEventArgs(IDaemonConnection connection)
        {
            Connection = connection;
            if (connection != null)
            {
                DeviceType = connection.MeterType;
                Serial = connection.SerialNumber;
                Match = connection.KnownEntry;
                Message = connection.Label;
            }
        }

        public ConnectionEventType EventType { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The network endpoint the meter was seen at; null for meters not found on the network.
        /// </summary>
        public EndpointEntry EndPoint { get; set; }

        public MeterType DeviceType { get; set; }

        public bool IsSSLCapable { get; set; }

        public Security Security { get; set; }

        public string Serial { get; set; }

        /// <summary>
        /// The status object the meter answered with.
        /// </summary>
        public JObject DeviceStatus { get; set; }

        /// <summary>
        /// The known-meter entry the meter matched.
        /// </summary>
        public KnownMeterEntry Match { get; set; }

        /// <summary>
        /// Id the meter's server gives the meter.
        /// </summary>
        public int SlmId { get; set; }

        /// <summary>
        /// The daemon connection of a locally attached meter.
        /// </summary>
        public IDaemonConnection Connection { get; set; }
    }
}
