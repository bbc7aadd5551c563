/*
 * Tracks network meters over TCP. It builds a list of endpoints from the known meter entries,
 * keeps one live connection per found device keyed by a MAC hash, and reports changes through
 * DeviceFound and DeviceLost. The device manager's MAC and IP change events first re-resolve the
 * changed entry and then rebuild the list. Option changes refresh the trigger time, and
 * operating-system address changes close connections that have left the current subnet. _deviceMap
 * links each endpoint to its key in _foundDevices, so the two dictionaries must be added to and
 * removed from together. Every handler the constructor subscribes is unsubscribed again in
 * Dispose.
 */
namespace BrireTo.SDK.BraviRa.Monitors
{
    using Legacy;
    using LorvaDex.Core;
    using LorvaDex.Interface;
    using LorvaDex.Legacy;
    using LorvaDex.Utilities;
    using BraviRa.Interface;
    using BraviRa.Legacy;
    using BraviRa.Models;
    using BraviRa.Utilities;
    using Models;
    using Monitors;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using Utilities;
    using static LorvaDex.Legacy.Constants;
    using static LorvaDex.Legacy.Helpers;
    public partial class TcpMonitor : Interface.IMonitor, IDisposable
    {
        /// <summary>
        /// Raised through FireAndForget, so the code that reports a find does not wait for the
        /// handlers.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> DeviceFound;
        /// <summary>
        /// Raised with a null EndPoint when no active network interface is found, so handlers must
        /// accept a null endpoint.
        /// </summary>
        public event AsyncEventHandler<ConnectionEventArgs> DeviceLost;
        /// <summary>
        /// Remembers the last certificate-expiry result, so each tracking broadcast is sent only
        /// when that result changes and not on every find.
        /// </summary>
        private bool _slmServerCertificateExpired;
        private INetworkStatusInfo _networkInfo;
        protected IDeviceInfoQueryService _deviceQuery;
        protected bool _running;
        private bool _scanningStopped = false;
        private int _scanPeriod;
        private bool _changingNetwork = false;
        private int _curLoopId = 0;
        private object _mutex = new object();
        private object _lock = new object();
        protected List<EndpointEntry> _monitoredEndPoints = new List<EndpointEntry>();
        /// <summary>
        /// Live connections keyed by the hash code of the device's big-endian MAC; edits that run
        /// under _lock also close or dispose the connection they replace.
        /// </summary>
        private Dictionary<int, ILDConnection> _foundDevices = new Dictionary<int, ILDConnection>();
        /// <summary>
        /// Maps an endpoint to its key in _foundDevices; an endpoint gets an entry only after
        /// FoundDevice has broadcast it.
        /// </summary>
        protected Dictionary<EndpointEntry, int> _deviceMap = new Dictionary<EndpointEntry, int>();
        /// <summary>
        /// Devices whose user field still has to be read, keyed by a MAC hash; a device waiting
        /// here has not been broadcast as found yet.
        /// </summary>
        private Dictionary<int, KnownMeterEntry> _needUserFieldChecked = new Dictionary<int, KnownMeterEntry>();
        public KnownMeterManager _deviceManager;
        private readonly ILogProvider _logProvider;
        private readonly ILogFile _log;
        private IPersistenceManager _options;
        public LogType Logging => LogType.NETWORK;
        private bool _disposedValue = false;
        public ConnectionType ConnectionType { get; } = ConnectionType.Network;
        /// <summary>
        /// Trigger time as minutes after midnight: a TriggerTime of "07:30" gives 7 * 60 + 30 =
        /// 450. Days and seconds in the parsed value are dropped.
        /// </summary>
        private int _triggerTimeTotalMinutes = 0;
        #region Creation and Destruction
        /// <summary>
        /// TimeSpan.Parse throws when the TriggerTime option cannot be parsed, so a bad option
        /// stops construction before the network event is subscribed.
        /// </summary>
        public TcpMonitor(KnownMeterManager devMan, ILogProvider logProvider, Interface.INetworkStatusInfo networkInfo, Interface.IDeviceInfoQueryService deviceQuery)
        {
            _log = logProvider.GetLogFileFor(LogType.NETWORK);
            _scanPeriod = DEFAULT_NET_SCAN_PERIOD;
            _logProvider = logProvider;
            _networkInfo = networkInfo;
            _deviceQuery = deviceQuery;
            _deviceManager = devMan;
            // MonitorIndex ties each entry to its position in _monitoredEndPoints; the order of
            // this loop fixes those positions.
            _deviceManager.Items.ForEach(d =>
            {
                // An entry without an address has no endpoint to watch.
                if (string.IsNullOrEmpty(d.IpAddress))
                    return;
                // The address is uppercased before the relay test. Relay entries are watched at
                // their resolved address and never marked for resolution, because the relay name
                // itself is not the target.
                if (d.IpAddress.ToUpperInvariant().Contains(KnownMeterEntry.RelayHostSuffix))
                    _monitoredEndPoints.Add(new EndpointEntry()
                    {
                        BroadcastSupported = d.BroadcastSupported,
                        IpAddress = d.ResolvedAddress,
                        NeedsResolution = false,
                        Port = d.Port,
                        Security = d.Security
                    });
                else
                    _monitoredEndPoints.Add(new EndpointEntry()
                    {
                        BroadcastSupported = d.BroadcastSupported,
                        IpAddress = d.IpAddress,
                        NeedsResolution = d.NeedsHostIpResolution,
                        Port = d.Port,
                        Security = d.Security
                    });
                // Count - 1 is the index of the endpoint just added, for example 0 for the first
                // entry with an address.
                d.MonitorIndex = _monitoredEndPoints.Count - 1;
            });
            // Each subscription here has a matching unsubscription in Dispose; adding one without
            // the other keeps this monitor reachable from the device manager.
            _deviceManager.FirstDetectionToday += _deviceManager_FirstDetectionToday;
            _deviceManager.NicknameChanged += _deviceManager_NicknameChanged;
            _deviceManager.MacChanged += UpdateTcpListAndPing;
            _deviceManager.IpAddressChanged += UpdateTcpList;
            _options = _deviceManager.PersistenceManager;
            _options.OptionsChanged += _options_OptionsChanged;
            // Parses TriggerTime twice, once for Hours and once for Minutes.
            _triggerTimeTotalMinutes = TimeSpan.Parse(_options.TriggerTime).Hours * 60 + TimeSpan.Parse(_options.TriggerTime).Minutes;
            NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;
        }

        /// <summary>
        /// Only a TRIGGERTIME change is handled; every other option change is ignored here.
        /// </summary>
        private void _options_OptionsChanged(object sender, OptionChangeType e)
        {
            if (e == OptionChangeType.TRIGGERTIME)
                _triggerTimeTotalMinutes = TimeSpan.Parse(_options.TriggerTime).Hours * 60 + TimeSpan.Parse(_options.TriggerTime).Minutes;
        }

        /// <summary>
        /// Drops the stored connection for a device detected for the first time today, so it is no
        /// longer counted as found. The key is built from the left MAC form.
        /// </summary>
        private void _deviceManager_FirstDetectionToday(object sender, KnownMeterEntry e)
        {
            // Computed outside the lock; only the dictionary access has to be serialised with
            // other edits under _lock.
            int macHash = e.GetMac(MACType.Left).AsBigEndian.GetHashCode();
            lock (_lock)
            {
                if (_foundDevices.ContainsKey(macHash))
                    _foundDevices.LDRemove(macHash);
            }
        }

        /// <summary>
        /// Marks the endpoint that holds this entry as visible again, so the new nickname can show.
        /// </summary>
        private void _deviceManager_NicknameChanged(object sender, KnownMeterEntry e)
        {
            // SingleOrDefault throws if two endpoints hold the same device, and returns null if
            // none does, in which case nothing changes.
            var d = _monitoredEndPoints.Where(ep => ep.Device == e).SingleOrDefault();
            if (d != null)
                d.IsVisible = true;
        }

        /// <summary>
        /// Runs as async void, so the event source does not wait for it and cannot catch its
        /// exceptions. Only the changed entry is re-resolved, retried NetworkRetestCount times,
        /// before the whole list is rebuilt.
        /// </summary>
        private async void UpdateTcpListAndPing(object sender, KnownMeterEntry e)
        {
            await _deviceQuery.PerformResolutionQueryAsync(new List<KnownMeterEntry>() { e }, _options.NetworkRetestCount);
            UpdateTcpList();
        }

        /// <summary>
        /// Same steps as UpdateTcpListAndPing; it is attached to IpAddressChanged instead of
        /// MacChanged.
        /// </summary>
        private async void UpdateTcpList(object sender, KnownMeterEntry e)
        {
            await _deviceQuery.PerformResolutionQueryAsync(new List<KnownMeterEntry>() { e }, _options.NetworkRetestCount);
            UpdateTcpList();
        }

        /// <summary>
        /// Subnets come only from entries that have an address. If no entry has one, the set is
        /// empty and nothing is removed, but a scan still starts.
        /// </summary>
        protected virtual void UpdateTcpList()
        {
            // ToHashSet removes duplicate subnets, so two devices on one subnet cause only one
            // pass over the endpoints.
            var subnets = _deviceManager.Items.Where(d => d.IpAddress != null).Select(it => GetSubnet(it.IpAddress)).ToHashSet();
            // Every endpoint is checked against every subnet: the found connection of an endpoint
            // whose address no known device has any more is dropped. Relay endpoints are compared
            // by their resolved address, because the relay hostname itself has no subnet.
            subnets.ForEach(subnet => _monitoredEndPoints.ForEach(endPoint =>
            {
                if (!endPoint.IpAddress.ToUpper().Contains(KnownMeterEntry.RelayHostSuffix))
                {
                    string subnetComparison = GetSubnet(endPoint.IpAddress);
                    // The connection is removed only when the endpoint shares this subnet and no
                    // known device still has exactly its address.
                    if (subnetComparison == subnet && !_deviceManager.Items.Any(it => it.IpAddress == endPoint.IpAddress))
                    {
                        if (_deviceMap.TryGetValue(endPoint, out int hash))
                        {
                            if (_foundDevices.ContainsKey(hash))
                            {
                                _foundDevices.Remove(hash);
                            }
                        }
                    }
                }
                else
                {
                    // Relay endpoints are matched on ResolvedIpAddress on both sides of the
                    // comparison.
                    string subnetComparison = GetSubnet(endPoint.ResolvedIpAddress);
                    if (subnetComparison == subnet && !_deviceManager.Items.Any(it => it.ResolvedAddress == endPoint.ResolvedIpAddress))
                    {
                        if (_deviceMap.TryGetValue(endPoint, out int hash))
                        {
                            if (_foundDevices.ContainsKey(hash))
                            {
                                _foundDevices.Remove(hash);
                            }
                        }
                    }
                }
            }));
            // Scans once the stale connections are gone, so it starts from the pruned set.
            ScanEndpoints();
        }

        /// <summary>
        /// Runs on an operating-system thread whenever an interface address changes, possibly
        /// several times for one change.
        /// </summary>
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // Changes are ignored once scanning has been stopped.
            if (_scanningStopped)
                return;
            if (_networkInfo.IsIpv4Active() || _networkInfo.IsIpv6Active())
            {
                // The flag lets only one notification run this reconciliation at a time. A
                // notification that arrives meanwhile is dropped, not queued.
                lock (_mutex)
                {
                    if (_changingNetwork == false)
                    {
                        _changingNetwork = true;
                    }
                    else
                    {
                        return;
                    }
                }
                LogMessage(this, new LogMessageEventArgs($"Network change received - do we have an IP address range (IPv4)? {_networkInfo.IsIpv4Active()} (IPv6)? {_networkInfo.IsIpv6Active()}", ActivityLogType.Informational));
                // Loops over a copy of the keys. A connection whose local address is no longer on
                // the subnet of the current address is ended through TerminateSlmCommunications.
                _foundDevices.Keys.ToList().ForEach(key =>
                {
                    var dev = _foundDevices[key];
                    // Casts LocalEndPoint to IPEndPoint, so each stored connection must have a
                    // bound socket.
                    if (!((IPEndPoint)dev.SafeClient.Client.LocalEndPoint).Address.IsOnTheSameSubnetThan(_networkInfo.IpAddress))
                    {
                        LogMessage(this, new LogMessageEventArgs($"Detected network change, terminating connection to {dev.LDIdentifier} running on {((IPEndPoint)dev.SafeClient.Client.RemoteEndPoint).Address}", ActivityLogType.Informational));
                        XonTransmissionService.TerminateSlmCommunications(dev, true);
                    }
                });
                // List.ForEach does not await async lambdas. Each ping runs on its own, and the
                // flag below is cleared once the pings have started, not after they finish.
                _monitoredEndPoints.ToList().ForEach(async endpoint =>
                {
                    if (!endpoint.IpAddress.ToUpper().Contains(KnownMeterEntry.RelayHostSuffix))
                    {
                        if (!endpoint.Device.IpAddress.IsOnTheSameSubnetThan(_networkInfo.IpAddress))
                        {
                            // Only non-relay endpoints whose device address is off the current
                            // subnet are pinged, with the poor-network timeout.
                            await PingQuerier.DoBroadcastPing(endpoint.Device, _networkInfo, NETWORK_POOR_TIMEOUT);
                            // A ResponseTime of -1 means no answer. The list is rebuilt and the
                            // endpoint is reported lost.
                            if (endpoint.Device.ResponseTime == -1)
                            {
                                UpdateTcpList();
                                LostDevice(endpoint);
                            }
                        }
                    }
                });
                // Cleared without taking _mutex.
                _changingNetwork = false;
            }
            else
            {
                // No IPv4 or IPv6 interface is active. A single lost event with a null endpoint
                // stands for every device.
                LogMessage(this, new LogMessageEventArgs("Cannot find active network interface card", ActivityLogType.Error));
                LostDevice(null);
            }
        }
        #endregion
        #region Refreshing monitor information
        /// <summary>
        /// Async void, called when a scan identifies a meter. It looks up or adds the device,
        /// replaces its connection, and then either queues a user-field read or broadcasts the
        /// find.
        /// </summary>
        private async void FoundDevice(EndpointEntry endpoint,
                                          MeterType type,
                                          string serialNumber,
                                          JObject status,
                                          KnownMeterEntry unresolved,
                                          bool sslCapable = false,
                                          Security security = Security.None)
        {
            // The device is looked up by meter type and status; null means it is not known yet.
            var device = await _deviceManager.FindDevice(
                type,
                status
            );
            if (sslCapable)
            {
                // Item1 is the pass or fail result and Item2 the reason text. Only a failure whose
                // reason contains "expired" marks the certificate as expired.
                var compat = await SLMServerCompatibility.TestResult();
                if (!compat.Item1 && compat.Item2.Contains("expired") && !_slmServerCertificateExpired)
                {
                    _slmServerCertificateExpired = true;
                    UimTrackingManager.Instance.BroadcastUimUseContextChanged(new UimTrackingManager.UimUseContextChangedEventArgs(
                        UimUseContext.SlmServerCertificateExpired,
                        new Models.UimTrackingInfo(device, TrackableFeature.SlmServerCertificateExpired, reason: compat.Item2)));
                }
                else if (compat.Item1 && _slmServerCertificateExpired)
                {
                    // Sent once, when a passing test follows an expired one.
                    _slmServerCertificateExpired = false;
                    UimTrackingManager.Instance.BroadcastTrackingChangeHasOccurred(new UimTrackingManager.TrackingChangeEventArgs(
                        new Models.UimTrackingInfo(device, TrackableFeature.SlmServerCertificateExpired, TrackableFeatureState.NoChange)));
                }
            }
            // Copied for every find, including non-SSL ones, so those carry the last known
            // certificate state.
            unresolved.HasCertificateExpiration = _slmServerCertificateExpired;
            // An unknown device is added without forcing a monitor entry; AddDevice may still
            // return null.
            if (device == null)
            {
                device = _deviceManager.AddDevice(
                    new AddDeviceOptions() { ForceMonitorAdd = false, IsNetwork = true },
                    type,
                    status
                );
                // Adding failed. Any pending user-field entry for this MAC that has no monitor
                // index (-1) is discarded before giving up.
                if (device == null)
                {
                    // List.Find returns 0 when no key matches, so the ix > 0 test separates a hit
                    // from a miss; only positive hashes get through.
                    if (_needUserFieldChecked.Keys.ToList().Find(key => key == unresolved.GetMac(MACType.Left).AsBigEndian.GetHashCode()) is int ix
                                                                   && ix > 0)
                    {
                        var entryForIndex = _needUserFieldChecked.Where(it => it.Key == ix).FirstOrDefault();
                        if (!entryForIndex.Equals(default(KeyValuePair<int, KnownMeterEntry>)))
                        {
                            if (entryForIndex.Value.MonitorIndex == -1)
                            {
                                _needUserFieldChecked.LDRemove(ix);
                            }
                        }
                    }
                    return;
                }
            }
            // Built only after a device is known, so a failed add leaves no connection behind.
            var connection = _deviceManager.CreateConnection(device);
            connection.ResponseTime = unresolved.ResponseTime;
            connection.SSLCapable = sslCapable;
            connection.Security = security;
            // Written so that DisconnectFromIntEtIfNeeded can read ONLINE and NETMASK later.
            // ASSIGN_TYPE is "FIXED" when the endpoint address equals the device's stored address
            // and "ASSIGNED" otherwise.
            if (status != null)
                status[MeterStatusKeys.ConnectionInfo] = new JObject()
                {
                    { "ONLINE", true },
                    { "ASSIGN_TYPE", endpoint.IpAddress == device.IpAddressOrComPortName ? MeterAddressingType.Fixed.ToString().ToUpper() : MeterAddressingType.Assigned.ToString().ToUpper() },
                    { "NETMASK", ((IPEndPoint)connection.SafeClient.Client.LocalEndPoint).Address.GetSubnetMask(_networkInfo.GetMacType(), _networkInfo.IpAddress, device.Mac.GetMac()).ToString() }
                };
            // A device seen again under the same MAC hash replaces its old connection, which is
            // closed and disposed first so its socket is not left open.
            lock (_lock)
            {
                if (_foundDevices.TryGetValue(device.Mac.Regular.AsBigEndian.GetHashCode(), out ILDConnection existing))
                {
                    existing.SafeClient.Close();
                    existing.Dispose();
                }
                _foundDevices[device.Mac.Regular.AsBigEndian.GetHashCode()] = connection;
            }
            // The endpoint keeps the resolved device and its latest status even when the broadcast
            // below is held back.
            endpoint.Device = device;
            endpoint.State = status;
            // A device with a user field that has not been stored yet is only queued; it gets no
            // _deviceMap entry and no DeviceFound until that field is read.
            if (device.HasUserField && device.UserField == null)
            {
                LogMessage(this, new LogMessageEventArgs("New Device, but user field not stored, so setting up query!", ActivityLogType.Debug));
                if (_needUserFieldChecked.Keys.ToList().Find(key => key == device.Mac.Regular.AsBigEndian.GetHashCode()) is int ix
                                                               && ix > 0)
                {
                    var entryForIndex = _needUserFieldChecked.Where(it => it.Key == ix).FirstOrDefault();
                    if (!entryForIndex.Equals(default(KeyValuePair<int, KnownMeterEntry>)))
                    {
                        if (entryForIndex.Value.MonitorIndex == -1)
                        {
                            _needUserFieldChecked.LDRemove(ix);
                        }
                    }
                }
                // The queue is keyed by the left MAC form of the scanned entry, while
                // _foundDevices above uses the regular form.
                _needUserFieldChecked[unresolved.GetMac(MACType.Left).AsBigEndian.GetHashCode()] = device;
                return;
            }
            // Links the endpoint to its connection key, which lets later pruning and disconnect
            // steps find the connection.
            _deviceMap[endpoint] = connection.Mac.Regular.AsBigEndian.GetHashCode();
            // The scanned entry is passed as the match, together with the device's SlmId.
            BroadcastDeviceFound(
                endpoint,
                type,
                serialNumber,
                status,
                connection.SSLCapable,
                security,
                unresolved is KnownMeterEntry uke ? uke : null,
                device.SlmId
            );
        }

        /// <summary>
        /// Only packs the arguments into ConnectionEventArgs; the nickname in the message is read
        /// from endpoint.Device, which FoundDevice sets before calling.
        /// </summary>
        private void BroadcastDeviceFound(EndpointEntry endpoint,
                                          MeterType type,
                                          string serialNumber,
                                          JObject status,
                                          bool sslCapable,
                                          Security security,
                                          KnownMeterEntry match,
                                          int id)
        {
            // Nothing is raised when there are no subscribers.
            if (this.DeviceFound != null)
                FireAndForget.Execute(() => this.DeviceFound(this, new ConnectionEventArgs()
                {
                    EventType = ConnectionEventType.NetworkDeviceFound,
                    Message = $"Found device {endpoint.Device.Nickname}",
                    EndPoint = endpoint,
                    DeviceType = type,
                    IsSSLCapable = sslCapable,
                    Security = security,
                    Serial = serialNumber,
                    DeviceStatus = status,
                    Match = match,
                    SlmId = id
                }));
        }

        /// <summary>
        /// Raises DeviceLost on the calling thread and does not wait for what the handlers return.
        /// The null-conditional reads let a null endpoint still build a message.
        /// </summary>
        protected void LostDevice(EndpointEntry endpoint)
        {
            if (this.DeviceLost != null)
                this.DeviceLost(this, new ConnectionEventArgs()
                {
                    EventType = ConnectionEventType.NetworkDeviceLost,
                    Message = $"Lost device at {endpoint?.IpAddress}, Port: {endpoint?.Port}",
                    EndPoint = endpoint,
                    DeviceType = MeterType.Invalid,
                    IsSSLCapable = false,
                    Security = Security.None,
                    Serial = string.Empty,
                    DeviceStatus = null
                });
        }

        /// <summary>
        /// Calls UpdateTcpList once for each monitored endpoint, and each call prunes and scans
        /// everything: three endpoints give three full passes, and none gives no pass at all.
        /// </summary>
        public void Refresh()
        {
            _monitoredEndPoints.ToList().ForEach(endpoint => UpdateTcpList());
        }

        /// <summary>
        /// Only the fixed internal Et address is ever disconnected here. The status must carry the
        /// ConnectionInfo block that FoundDevice writes, and a netmask equal to either null subnet
        /// counts as not assigned.
        /// </summary>
        private void DisconnectFromIntEtIfNeeded(EndpointEntry endPoint, JToken status)
        {
            // These values are guaranteed not to be null
            // when the device is found on the network.
            var onlineAndAssigned = status[MeterStatusKeys.ConnectionInfo]["ONLINE"].AsBool()
                                 && status[MeterStatusKeys.ConnectionInfo]["NETMASK"].AsString() != DEFAULT_NULL_IPv4_SUBNET
                                 && status[MeterStatusKeys.ConnectionInfo]["NETMASK"].AsString() != DEFAULT_NULL_IPv6_SUBNET;

            // Needs both links: the endpoint's key in _deviceMap and a live connection stored
            // under that key.
            if (onlineAndAssigned && (_deviceMap.ContainsKey(endPoint) &&
                _foundDevices.TryGetValue(_deviceMap[endPoint], out var connection)))
            {
                var client = connection.SafeClient;
                var clientInfo = (IPEndPoint)client.Client.LocalEndPoint;
                var hostInfo = (IPEndPoint)client.Client.RemoteEndPoint;
                // Compares the connection's own local address with its remote address, not with
                // the current network address.
                var onSubnet = clientInfo.Address.IsOnTheSameSubnetThan(hostInfo.Address);

                if (!onSubnet && endPoint.IpAddress == IP_INTERNAL_ET_DEVICE)
                {
                    LogMessage(this, new LogMessageEventArgs($"Disconnecting from internal Et as this client SO NOT on same subnet as connection,\nconnection client IP: {clientInfo.Address}\nconnection host IP: {hostInfo.Address}", ActivityLogType.Informational));
                    client.Close();
                    // The _foundDevices entry is removed first, because its key is read from
                    // _deviceMap, which is removed next.
                    lock (_lock)
                    {
                        try
                        {
                            _foundDevices.Remove(_deviceMap[endPoint]);
                            _deviceMap.Remove(endPoint);
                        }
                        catch (Exception ex)
                        {
                            // The location tag goes with the fault report; the error is logged and
                            // not rethrown.
                            ex.Data["LOCATION"] = "TCPMONITOR:DISCONNECTFROMINTETIFNEEDED";
                            WriteFault(ex);
                        }
                    }
                }
            }
        }

        #endregion
        #region Disposing
        /// <summary>
        /// The flag makes a second call do nothing. Scanning stops before the handlers are
        /// detached, so no new scan starts while they are being removed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Stops the scan loop before any event is detached.
                    StopScanning();
                    _options.OptionsChanged -= _options_OptionsChanged;
                    _deviceManager.FirstDetectionToday -= _deviceManager_FirstDetectionToday;
                    _deviceManager.NicknameChanged -= _deviceManager_NicknameChanged;
                    _deviceManager.MacChanged -= UpdateTcpListAndPing;
                    _deviceManager.IpAddressChanged -= UpdateTcpList;
                    NetworkChange.NetworkAddressChanged -= NetworkChange_NetworkAddressChanged;
                }
                // Set even when disposing is false, so a later Dispose(true) will not detach the
                // handlers.
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Always passes true, so calling this detaches every handler the constructor attached.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
