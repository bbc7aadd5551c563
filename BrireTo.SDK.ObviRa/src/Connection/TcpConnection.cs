using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Legacy;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.ObviRa.Connection
{
    /// <summary>
    /// A connection to the meter server on a TCP port of a host (this machine unless told), made
    /// by <see cref="ConnectAsync"/>. Requests before that throw.
    /// </summary>
    public class TcpConnection : ILDConnection
    {
        /// <summary>
        /// The host a connection goes to when none is given: the meter server on this machine.
        /// </summary>
        public const string LocalHost = "127.0.0.1";

        private TcpMeterConnection _connection;
        private string _serialNumber;
        private bool _isDisposed;

        /// <param name="port">The server's port; a negative port means the meters' default port.</param>
        public TcpConnection(int port, string host = LocalHost)
        {
            if (port > ushort.MaxValue)
                throw new ArgumentOutOfRangeException(nameof(port));

            Port = port < 0 ? KnownMeterEntry.DefaultTcpPort : (ushort)port;
            Host = string.IsNullOrWhiteSpace(host) ? LocalHost : host;
        }

        public ushort Port { get; }

        public string Host { get; }

        public bool IsConnected => _connection != null;

        /// <summary>
        /// Opens the link to the server for the meter with this serial number. A second call
        /// replaces the first link.
        /// </summary>
        public async Task ConnectAsync(string serialNumber)
        {
            if (_isDisposed)
                throw new ObjectDisposedException(nameof(TcpConnection));

            _serialNumber = serialNumber;
            var entry = new KnownMeterEntry
            {
                SerialNumber = serialNumber,
                IpAddress = Host,
                Port = Port
            };

            // The connection opens its link in its constructor, which blocks; it runs off the
            // caller's thread.
            var connection = await Task.Run(() => new TcpMeterConnection(entry)).ConfigureAwait(false);
            var previous = _connection;
            _connection = connection;
            previous?.Dispose();
        }

        private TcpMeterConnection Connected =>
            _connection ?? throw new InvalidOperationException($"Not connected to {Host}:{Port}; call ConnectAsync first.");

        public string Label => _connection?.Label ?? _serialNumber ?? string.Empty;

        public string SerialNumber => _connection?.SerialNumber ?? _serialNumber;

        public string ModelName => _connection?.ModelName;

        public DeviceType DeviceType => _connection?.DeviceType ?? DeviceType.Unknown;

        public MeterType MeterType => _connection?.MeterType ?? MeterType.Unknown;

        public KnownMeterEntry KnownEntry => _connection?.KnownEntry;

        public TcpClient SafeClient => _connection?.SafeClient;

        public string LDIdentifier => _connection?.LDIdentifier ?? $"{Host}:{Port}";

        public object SubConnectionState() => _connection?.SubConnectionState();

        public Task<IRawResponse> GetExAsync(string query, int timeout, int retries, bool deviceFile = false, bool returnRawResults = false) =>
            Connected.GetExAsync(query, timeout, retries, deviceFile, returnRawResults);

        public Task<IJsonResponse> PostExAsync(HttpContent content, string query) =>
            Connected.PostExAsync(content, query);

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            if (disposing)
            {
                _connection?.Dispose();
                _connection = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
