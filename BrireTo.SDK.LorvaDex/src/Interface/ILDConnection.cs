using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A connection to one meter: who it is and the HTTP-style requests it carries.
    /// </summary>
    public partial interface ILDConnection : IDisposable
    {
        string Label { get; }
        string SerialNumber { get; }
        string ModelName { get; }
        DeviceType DeviceType { get; }
        MeterType MeterType { get; }

        /// <summary>
        /// The meter-list entry this connection was made from.
        /// </summary>
        KnownMeterEntry KnownEntry { get; }

        /// <summary>
        /// The TCP client of a network connection; null for other transports.
        /// </summary>
        TcpClient SafeClient { get; }

        /// <summary>
        /// State object of the connection's sub-connection (e.g. a log server), if any.
        /// </summary>
        object SubConnectionState();

        /// <summary>
        /// Sends a GET for <paramref name="query"/>; <paramref name="deviceFile"/> asks for a file
        /// on the device and <paramref name="returnRawResults"/> returns the body unparsed.
        /// </summary>
        Task<IRawResponse> GetExAsync(string query, int timeout, int retries, bool deviceFile = false, bool returnRawResults = false);

        /// <summary>
        /// Posts <paramref name="content"/> to <paramref name="query"/> and returns the JSON reply.
        /// </summary>
        Task<IJsonResponse> PostExAsync(HttpContent content, string query);
    }
}
