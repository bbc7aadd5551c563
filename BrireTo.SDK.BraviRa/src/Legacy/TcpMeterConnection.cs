/*
 * Connects to a meter on the network. The constructor opens a TcpClient and blocks until it
 * connects or the timeout passes. HTTP GET and POST requests go to the same host and port, with
 * the URL built by Uri and https chosen by SSLCapable. Both the TCP link and the URLs use the
 * meter's resolved address when it has one, otherwise its IpAddress. The HttpClient is made on the
 * first request and reused; its certificate check goes through SLMServerCompatibility.Accept,
 * which records each certificate. Response bodies become JsonResponse, or RawResponse when raw
 * results or device files are asked for. Dispose releases both clients once.
 */
using System;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Legacy
{
    /// <summary>
    /// A connection to a meter on the network: a TCP link to its server (kept open while the meter
    /// is present) and HTTP requests to the same address.
    /// </summary>
    public class TcpMeterConnection : ILDConnection
    {
        /// <summary>
        /// In milliseconds; 5000 ms gives the five-second limit on the constructor's connect.
        /// </summary>
        private const int ConnectTimeout = 5000;

        private readonly KnownMeterEntry _entry;
        private readonly TcpClient _client;
        private HttpClient _http;
        private bool _isDisposed;

        /// <summary>
        /// Opens the TCP link to the meter's address and port; throws when the meter does not
        /// accept it within five seconds.
        /// </summary>
        public TcpMeterConnection(KnownMeterEntry entry)
        {
            _entry = entry ?? throw new ArgumentNullException(nameof(entry));
            // The same resolved-else-IpAddress rule appears in Uri, so the TCP link and the HTTP
            // requests reach the same host.
            string host = string.IsNullOrEmpty(entry.ResolvedAddress) ? entry.IpAddress : entry.ResolvedAddress;
            _client = new TcpClient();
            // Wait blocks the calling thread for up to ConnectTimeout. A faulted connect surfaces
            // as an exception thrown by Wait; only the timeout takes this branch.
            if (!_client.ConnectAsync(host, entry.Port).Wait(ConnectTimeout))
            {
                // The object is never returned to a caller when the constructor throws, so the
                // client is released here before the throw.
                _client.Dispose();
                throw new TimeoutException($"{host}:{entry.Port} did not accept a connection");
            }
        }

        public string Label => _entry.Label;

        public string SerialNumber => _entry.SerialNumber;

        private string _modelName;

        /// <summary>
        /// The model name the meter reports, where it was told; else its type's name.
        /// </summary>
        public string ModelName
        {
            // Without a model name set, the MeterType enum member's name is returned.
            get => _modelName ?? _entry.MeterType.ToString();
            set => _modelName = value;
        }

        public DeviceType DeviceType { get; set; } = DeviceType.Unknown;

        public MeterType MeterType => _entry.MeterType;

        public KnownMeterEntry KnownEntry => _entry;

        /// <summary>
        /// Combines the label with IpAddressOrComPortName and the port, shaped as "Label
        /// (address:port)".
        /// </summary>
        public string LDIdentifier => $"{_entry.Label} ({_entry.IpAddressOrComPortName}:{_entry.Port})";

        public TcpClient SafeClient => _client;

        /// <summary>
        /// Round-trip time of the last ping, in ms; -1 when the meter did not answer.
        /// </summary>
        public int ResponseTime { get; set; } = -1;

        /// <summary>
        /// Whether the meter's server talks TLS; HTTP requests then go over https.
        /// </summary>
        public bool SSLCapable { get; set; }

        public Security Security { get; set; }

        public MacAddressSet Mac => _entry.Mac;

        public object SubConnectionState() => null;

        public async Task<IRawResponse> GetExAsync(string query, int timeout, int retries, bool deviceFile = false, bool returnRawResults = false)
        {
            Exception last = null;
            // Makes retries + 1 attempts, and a negative retries still gives one attempt. For
            // example, retries = 2 runs attempts 0, 1 and 2, so the request is tried three times.
            for (int attempt = 0; attempt <= Math.Max(0, retries); attempt++)
            {
                // Each attempt gets a fresh token, so timeout limits every try separately, not the
                // total. A timeout of 0 or less means no limit.
                using (var cts = new CancellationTokenSource(timeout > 0 ? timeout : Timeout.Infinite))
                {
                    try
                    {
                        HttpResponseMessage reply = await Http.GetAsync(Uri(query, deviceFile), cts.Token).ConfigureAwait(false);
                        byte[] body = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        // Raw results and device files skip JSON parsing and keep only the bytes.
                        if (returnRawResults || deviceFile)
                        {
                            return new RawResponse { Data = body, Success = reply.IsSuccessStatusCode, ErrorMsg = reply.IsSuccessStatusCode ? null : reply.ReasonPhrase };
                        }
                        // A non-success HTTP status is not retried. It still returns the body and
                        // the parsed JSON, with the reason phrase as ErrorMsg; only the two caught
                        // exception kinds lead to another attempt.
                        return new JsonResponse { Data = body, Json = Parse(body), Success = reply.IsSuccessStatusCode, ErrorMsg = reply.IsSuccessStatusCode ? null : reply.ReasonPhrase };
                    }
                    catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
                    {
                        // Any other exception type leaves the method. The last exception is kept
                        // only so its message can go into the final response.
                        last = ex;
                    }
                }
            }
            // Reached only when every attempt threw. The method then returns a socket-lost error
            // carrying the last exception's message.
            return new RawResponse { Success = false, Error = LDError.SBCTCPErrorSocketLost, ErrorMsg = last?.Message };
        }

        public async Task<IJsonResponse> PostExAsync(HttpContent content, string query)
        {
            try
            {
                // Unlike GET, POST has no retries and no token of its own, so HttpClient's own
                // Timeout applies; its expiry raises an OperationCanceledException that is caught
                // below.
                HttpResponseMessage reply = await Http.PostAsync(Uri(query, false), content).ConfigureAwait(false);
                byte[] body = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return new JsonResponse { Data = body, Json = Parse(body), Success = reply.IsSuccessStatusCode, ErrorMsg = reply.IsSuccessStatusCode ? null : reply.ReasonPhrase };
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is OperationCanceledException)
            {
                return new JsonResponse { Success = false, Error = LDError.SBCTCPErrorSocketLost, ErrorMsg = ex.Message };
            }
        }

        private HttpClient Http
        {
            get
            {
                // Created on the first request and then kept for the connection's lifetime, so
                // every request shares one handler and certificate callback.
                if (_http == null)
                {
                    var handler = new HttpClientHandler
                    {
                        ServerCertificateCustomValidationCallback = SLMServerCompatibility.Accept
                    };
                    _http = new HttpClient(handler);
                }
                return _http;
            }
        }

        private string Uri(string query, bool deviceFile)
        {
            string host = string.IsNullOrEmpty(_entry.ResolvedAddress) ? _entry.IpAddress : _entry.ResolvedAddress;
            string path = (query ?? string.Empty).TrimStart('/');
            return $"{(SSLCapable ? "https" : "http")}://{host}:{_entry.Port}/{(deviceFile ? "files/" : string.Empty)}{path}";
        }

        private static JToken Parse(byte[] body)
        {
            // An empty body gives a null Json while Success still follows the HTTP status.
            if (body == null || body.Length == 0)
            {
                return null;
            }
            try
            {
                return JToken.Parse(System.Text.Encoding.UTF8.GetString(body));
            }
            catch (Newtonsoft.Json.JsonException)
            {
                // A body that is not JSON also yields null instead of an exception, so callers
                // must check Json for null even on success.
                return null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            if (disposing)
            {
                // _http is still null when no request was ever made.
                _http?.Dispose();
                _client.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
