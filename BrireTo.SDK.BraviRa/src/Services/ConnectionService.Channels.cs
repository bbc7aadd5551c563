using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// The service's channels and log.
    /// </summary>
    public partial class ConnectionService
    {
        private bool _followingAggregator;
        private ILogFile _traceLog;

        /// <summary>
        /// The aggregator's log, or the trace when there is no log provider.
        /// </summary>
        private ILogFile Logger => _aggregator.Log ?? (_traceLog ?? (_traceLog = new TraceLogFile(nameof(ConnectionService))));

        /// <summary>
        /// Lets the aggregator follow the sessions of <paramref name="channel"/>; the aggregator's
        /// changes are passed on as <see cref="ConnectionChange"/>.
        /// </summary>
        private void AddChannel(ILDMessageChannel<JObject> channel)
        {
            if (!_followingAggregator)
            {
                _aggregator.ConnectionChange += _aggregator_ConnectionChange;
                _followingAggregator = true;
            }
            _aggregator.AddChannel(channel);
        }

        /// <summary>
        /// Logs <paramref name="message"/> unless logging is off.
        /// </summary>
        private void LogMessage(string message)
        {
            if (_logging != LogType.None)
            {
                Logger.Write(LogLevel.Information, message);
            }
        }

        public void UpdateTCPSettings(int id, string host, ushort port, bool? secure, bool fixedSite)
        {
            _connectionServer.SendMessage(
                new JObject
                {
                    { "command", "updateTcpSettings" },
                    { "args", new JObject {
                        { "id", id },
                        { "host", host },
                        { "port", port },
                        { "secure", secure },
                        { "fixedSite", fixedSite }
                    } }
                });
        }
    }
}
