/*
 * Bridges a JSON message channel to meter-discovery events. Initialize wires the channel's
 * connect, disconnect and receive events, and each received message is parsed into connection
 * properties and routed by its command field. Session list messages reset a session's beacons and
 * reload them. Update messages build a meter, attach it to the matching beacon and check it
 * against the shared known-meters registry, raising Discovered for new meters or resolving known
 * ones, which may raise DuplicateFound and wait for an answer before Resolved. Outgoing requests
 * each send one command object over the stored channel, so Initialize must run before them, before
 * Reconnect and before Connect.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Messaging;

namespace BrireTo.SDK.BraviRa.Services
{
    public partial class ConnectionService : IConnectionService, IDisposable
    {
        /// <summary>
        /// Holds the sessions and beacons that incoming messages are matched against; it is built
        /// in the constructor, so Pause and Listening can be set before Initialize.
        /// </summary>
        private ConnectionAggregator _aggregator = null;
        private ILDMessageChannel<JObject> _connectionServer = null;
        private ILDProcessService _procService = null;
        /// <summary>
        /// Read and cleared only in ProcessMeterUpdate: when true, the next completion update sends
        /// one download command and then resets it, so one setting yields at most one download.
        /// </summary>
        private bool _downloadAfterDiscovery = false;
        private LogType _logging = LogType.Error;
        /// <summary>
        /// Set at the start of Dispose(bool) and checked by the disconnect handler, so a disconnect
        /// reported while or after the channel is disposed does not raise Disconnected.
        /// </summary>
        protected bool _isDisposed = false;

        public event EventHandler<ConnectionAggregationEventArgs> ConnectionChange;
        public event EventHandler<KnownMeterEntry> Resolved;
        public event EventHandler<KnownMeterEntry> Discovered;
        public event EventHandler<bool> UpdateAutoDownloadState;
        public event EventHandler<DuplicateResolutionEventArgs> DuplicateFound;
        public event EventHandler<JObject> ExportRequested;
        public event EventHandler Disconnected;
        /// <summary>
        /// Pause and Listening forward straight to the aggregator, while Logging only stores the
        /// level in _logging.
        /// </summary>
        public bool Pause { set => _aggregator.Pause = value; }
        public LogType Logging { set => _logging = value; }
        public bool Listening { set => _aggregator.Listening = value; }

        public ConnectionService(global::BrireTo.SDK.LorvaDex.Utilities.ILogProvider logProvider)
        {
            _aggregator = new ConnectionAggregator(logProvider);
        }

        /// <summary>
        /// Calling this twice with the same channel subscribes each handler twice, so every message
        /// would then be handled twice. With isRestart true, a hello command is sent right after
        /// the channel is registered.
        /// </summary>
        public void Initialize(ILDMessageChannel<JObject> serverConnection, ILDProcessService procService, bool isRestart = false)
        {
            _procService = procService;
            _connectionServer = serverConnection;
            _connectionServer.Connected += _connectionServer_Connected;
            _connectionServer.Disconnected += ConnectionServer_Disconnected;
            _connectionServer.Received += Server_MessageReceived; 
            
            AddChannel(_connectionServer);

            if (isRestart)
            {
                _connectionServer.SendMessage(new JObject { { "command", "hello" } });
            }
        }

        private void _connectionServer_Connected(object sender, EventArgs e)
        {
            // Passes the channel that raised Connected to AddChannel, the same call Initialize
            // makes for the channel it stores.
            AddChannel((ILDMessageChannel<JObject>)sender);
        }

        private void _aggregator_ConnectionChange(object sender, ConnectionAggregationEventArgs e)
        {
            ConnectionChange?.Invoke(sender, e);
        }

        private void Server_MessageReceived(object sender, JObject message)
        {
            // Every message is logged in compact one-line form before parsing, including ones that
            // are later ignored.
            LogMessage(message.ToString(Formatting.None));

            // Errors thrown while parsing or by either handler are caught and logged here, so one
            // bad message does not stop later ones from being handled.
            try
            {
                var cp = ConnectionProperties.FromJObject(message);

                // Messages without a body, or with a command other than the two below, are dropped
                // without a log entry.
                if (cp.MessageBody == null)
                    return;

                switch ((string)cp.MessageBody["command"])
                {
                    case "sessionList":
                        // The session id comes from the parsed properties, while the items array
                        // is read from the top level of the raw message.
                        ProcessSessionListUpdate(cp.ID, (JArray)message["items"]);
                        break;
                    case "update":
                        ProcessMeterUpdate(cp.MessageBody);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                LogMessage("Error parsing command: " + string.Join(",", e.Message));
            }
        }

        private void ConnectionServer_Disconnected(object sender, EventArgs e)
        {
            if(_isDisposed == false)
            {
                Debug.WriteLine("ConnectionService_Disconnected: Server Connection exited");
                Disconnected?.Invoke(this, new EventArgs());
            }
        }

        private void ProcessAddedMeters(JArray items)
        {
        }

        private void ProcessRemovedMeters(JArray items)
        {
        }

        private void ProcessFullMeterUpdate(JArray items)
        {
        }

        /// <summary>
        /// Beacons are cleared before the item count is checked, so an empty list leaves the
        /// session with no beacons. Example: a session holding 3 beacons that receives items []
        /// ends with 0 beacons and Update is not called. An unknown session id is logged and
        /// changes nothing.
        /// </summary>
        private void ProcessSessionListUpdate(string sessionId, JArray items)
        {
            var session = _aggregator.Sessions.Where(s => s.ID == sessionId).FirstOrDefault();
            if (session == null)
            {
                LogMessage("Session list update error: Session '" + sessionId + "' not found");
                return;
            }

            session.Beacons.Clear();

            if (items.Count == 0)
                return;

            session.Update(items);
        }

        private void ProcessMeterUpdate(JObject update)
        {
            string id = (string)update["returnValue"]["sourceId"];
            var beacon = _aggregator.Beacons.Where(b => b.ID == id).FirstOrDefault();
            if (beacon == null)
            {
                LogMessage("Meter update error: Meter id '" + id + "' not found");
                return;
            }

            // Only the presence of isComplete is tested, not its value, so isComplete false also
            // ends here; such a message reports the auto-download state and never touches the
            // beacon's meter.
            if (update["returnValue"]["isComplete"] != null)
            {
                UpdateAutoDownloadState?.Invoke(this, (bool)update["returnValue"]["autoDownloadState"]);

                if(_downloadAfterDiscovery)
                {
                    _connectionServer.SendMessage(new JObject { { "command", "download" } });
                    _downloadAfterDiscovery = false;
                }
                return;
            }

            var m = Meter.Create((JObject)update["returnValue"]["info"]);

            // A device type of 23 returns before the beacon's protocol or meter is changed, so
            // such an update leaves the beacon as it was.
            switch(m.Info.GetFieldValue<int>(FieldTag.deviceType))
            {
                case 23:    // MIDAS Curve
                    return;
                default:
                    break;
            }

            beacon.Protocol = (int)update["returnValue"]["protocol"];

            // The first update attaches the new meter; later ones merge into the existing one, so
            // the beacon keeps the same Meter instance across updates.
            if(beacon.Meter == null)
                beacon.Meter = m;
            else
                beacon.Meter.Update(m);

            var knownMeter = global::BrireTo.SDK.LorvaDex.Models.KnownMeters.Instance.Lookup(beacon.Meter);

            // A meter not yet in the shared registry is added to it, marked for download and
            // announced through Discovered, without going through Resolve.
            if (knownMeter == null)
            { 
                var k = new KnownMeterEntry(beacon.Meter);
                global::BrireTo.SDK.LorvaDex.Models.KnownMeters.Instance.Add(k);
                beacon.UseInDownload = true;

                Discovered?.Invoke(this, k);
            }
            else
            {
                // An entry with no account number adopts the meter's third-party ID, so the
                // comparison below then matches. Example: AccountNumber null and meter ID "X"
                // gives "X" and Resolve runs; a stored "Y" against a meter "X" raises no event at
                // all.
                if (knownMeter.AccountNumber == null)
                    knownMeter.AccountNumber = beacon.Meter.Info.GetFieldValue<string>(FieldTag.thirdPartyIDString);

                if (knownMeter.AccountNumber == beacon.Meter.Info.GetFieldValue<string>(FieldTag.thirdPartyIDString))
                {
                    // The returned task is not awaited, so this method returns while a duplicate
                    // prompt raised by Resolve may still be waiting for its answer.
                    Resolve(beacon, knownMeter);
                }
            }
        }

        /// <summary>
        /// Picks one of three outcomes from the stored vault serial number: set and equal to the
        /// meter identifier raises Resolved; set and different raises DuplicateFound first; unset
        /// fills the site's name and vault serial number from the meter and then raises Resolved.
        /// </summary>
        private async Task Resolve(Beacon beacon, KnownMeterEntry knownMeter)
        {
                // Ignore well defined known meters (eventually allow user to override)
                if (knownMeter.Site.Midas.Vault?.MeterSerialNumber != null)
                {
                    if (knownMeter.Site.Midas.Vault.MeterSerialNumber != beacon.Meter.Info.GetFieldValue<string>(FieldTag.meterIdentifier))
                    {
                        var op = new DuplicateResolutionEventArgs(knownMeter.Site.Midas.Vault.MeterSerialNumber,
                            beacon.Meter.Info.GetFieldValue<string>(FieldTag.meterIdentifier));
                        DuplicateFound?.Invoke(this, op);
                        // Handlers of DuplicateFound must complete op.Task, since Resolved is held
                        // back until they do; a true result suppresses Resolved, and false lets it
                        // through.
                        await op.Task;
                        if((Resolved != null) && (await op.Task == false))
                            Resolved?.Invoke(this, knownMeter);
                    }
                    else
                    {
                        Resolved?.Invoke(this, knownMeter);
                    }
                }
                else
                {
                    // Only a site with exactly this name also gets the meter identifier written
                    // into its vault serial number, so later updates for it take the comparison
                    // branch above.
                    if (knownMeter.Site.Midas.Name == "Easel site")
                        knownMeter.Site.Midas.Vault.MeterSerialNumber = beacon.Meter.Info.GetFieldValue<string>(FieldTag.meterIdentifier);

                    // The name is overwritten after the check, so the test above sees the name as
                    // it was before this update.
                    knownMeter.Site.Midas.Name = beacon.Meter.Info.GetFieldValue<string>(FieldTag.thirdPartyIDString);
                    knownMeter.Site.Midas.Vault.SerialNumber = beacon.Meter.Info.GetFieldValue<string>(FieldTag.deviceSerialNumberString);

                    Resolved?.Invoke(this, knownMeter);
                }
        }

        public void SerializeKnownMeters()
        {
            string fileName = "KnownMeters.json";

            // Log is passed as the message callback, so anything the serializer reports goes
            // through LogMessage.
            KnownMeterCollection.Serialize(global::BrireTo.SDK.LorvaDex.Models.KnownMeters.Instance, Log, fileName);
        }

        public void Export(JObject request)
        {
            // Only raises the event; nothing is sent over the channel.
            ExportRequested?.Invoke(this, request);
        }

        /// <summary>
        /// This and the following Request methods each send one command and return at once without
        /// waiting for any reply.
        /// </summary>
        public void RequestViewState(int id)
        {
            _connectionServer.SendMessage(
                new JObject { { "command", "viewState" }, { "args", new JObject { { "id", id } } } } );
        }

        public void RequestSyncState(int id, DeviceState state)
        {
            _connectionServer.SendMessage(
                new JObject
                {
                    { "command", "syncState" },
                    { "args", new JObject {
                        { "id", id },
                        { "commMode", state.commMode },
                        { "commBitRate", state.commBitRate },
                        { "logType", state.logType },
                        { "logInterval", state.logInterval },
                        { "logFloor", state.logFloor },
                        { "readDialStyle", state.readDialStyle }
                    } }
                });
        }

        public void RequestUpdateClock(int id, DateTime time, uint timeZone, bool dst)
        {
            _connectionServer.SendMessage(
                new JObject {
                    { "command", "updateClock" },
                    { "args", new JObject {
                        { "id", id },
                        { "dateTime", time.ToString() },
                        { "timeZone", timeZone },
                        { "dst", dst }
                    } }
                }
           );
        }

        public void RequestSaveForBackup(int id)
        {
            _connectionServer.SendMessage(
                new JObject {
                    { "command", "saveForBackup" },
                    { "args", new JObject {
                        { "id", id }
                    } }
                }
           );
        }

        public void RequestSetBitRate(int id, int bitRate)
        {
            _connectionServer.SendMessage(
                new JObject {
                    { "command", "setBitRate" },
                    { "args", new JObject {
                        { "id", id },
                        { "bitRate", bitRate }
                    } }
                }
           );
        }

        /// <summary>
        /// Sends a launch request and returns the next message the channel receives, or null if
        /// receiving throws. fixedSite is only included when true, and host and secure only when
        /// host is not null. Example: host null and fixedSite false send just launch, port, parent
        /// and nickname.
        /// </summary>
        public async Task<JObject> LaunchConnectionServerAndGetInitialResponse(
            string host, ushort port, bool? secure, int parentId, bool fixedSite, string nickname)
        {
            JObject request = new JObject { { "launch", "ConnectionServer.exe" },
                                { "port", port }, { "parent", parentId }, { "nickname", nickname } };

            if(fixedSite == true)
            {
                request["fixedSite"] = fixedSite;
            }

            if (host != null)
            {
                request["host"] = host;
                request["secure"] = secure;
            }

            _connectionServer.SendMessage(request);
            try
            {
                return await _connectionServer.Receive();
            }
            catch(Exception e)
            {
                LogMessage("Error in LaunchConnectionServerAndGetInitialResponse:  " + e.Message);
                return null;
            }
        }

        public void Reconnect(string host, ushort port, bool secure, int parentId,
            string nickname, TaskCompletionSource<bool> tcs = null)
        {
            Exception ex = null;
            _connectionServer.SendMessage(
                new JObject {
                    { "command", "dispose" }
                });
            _connectionServer.Disconnect();

            for (int attempt = 1; attempt < 21; attempt++)
            {
                try
                {
                    // Check every 100 msec to see if the server is
                    // ready to accept a connection from ServiceProxy
                    Thread.Sleep(100);
                    _connectionServer.Connect(host == null ? "127.0.0.1" : host, port, secure);
                    // The ping runs in the background: the method returns right after a Connect
                    // that does not throw, and tcs, when given, receives the ping result later.
                    Task<bool> serverRunning = Helpers.IsConnectionServerRunning(_connectionServer);
                    serverRunning.ContinueWith(task =>
                    {                        
                        if(tcs != null)
                        {
                            tcs.SetResult(task.Result);
                        }

                        if(task.Result == false)
                        {
                            ex = new Exception("Connection Server ping failed while reconnecting");
                            return;
                        }

                        Debug.WriteLine("Connection Server ping succeeded while reconnecting");
                        LogMessage("Connection Server ping succeeded while reconnecting");
                        return;

                    });
                    return;
                }
                catch(Exception e)
                {
                    LogMessage("Error reconnecting:  " + e.Message);
                    ex = e;
                    continue;
                }
            }

            // Reached only when all 20 Connect calls threw; ex then holds the last of those
            // errors.
            throw new Exception("Error in Reconnect:  " + ex.Message);
        }

        public void Reconnect()
        {
            // Uses port 38962, the same port LaunchConnectionServer tries first, an unsecured
            // connection and the current process id as parent.
            Reconnect(null, 38962, false, Process.GetCurrentProcess().Id, null);
        }

        /// <summary>
        /// Connects the stored channel with its own settings, then reports whether the ping
        /// succeeds; exceptions from either step propagate to the caller unchanged.
        /// </summary>
        public async Task<bool> Connect()
        {
            try
            {
                await _connectionServer.Connect();
                return await Helpers.IsConnectionServerRunning(_connectionServer);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adapter with the callback shape SerializeKnownMeters hands to the serializer.
        /// </summary>
        private void Log(String msg)
        {
            LogMessage(msg);

        }

        #region - Dispose and joggle... -
        #region destructor and dispose
        // These together with the protected virtual Dispose(bool disposing) 
        // method allow for proper overriding of the dispose method in derived classes
        ~ConnectionService()
        {
            Dispose(false);
        }

        // Implement IDisposable.
        public void Dispose()
        {
            // Do this step here first to avoid dual calls
            GC.SuppressFinalize(this);

            if (_isDisposed == true)
            {
                Logger.SendMessage(LogType.Info, "Duplicate dispose call ignored");
            }
            else
            {
                Logger.SendMessage(LogType.Info, "Dispose called normally");
                Dispose(true);
            }
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // _connectionServer is null after this, so any later request, Reconnect or Connect
            // throws NullReferenceException.
            _isDisposed = true;
            LogMessage("Connection Service disposing...");
            if (_connectionServer != null)
            {
                _connectionServer.Dispose();
                _connectionServer = null;
            }
            LogMessage("...Connection Service disposed");
        }
        #endregion
        #endregion
    }
}
