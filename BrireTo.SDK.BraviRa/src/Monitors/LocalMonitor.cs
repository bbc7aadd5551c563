/*
 * Tracks the devices a detector reports, gives each attached device a connection, starts
 * monitoring it, and raises DeviceFound and DeviceLost. On attach, the handler takes _lock and
 * does four things: it marks an unknown entry as known, registers it with the legacy mapping and
 * the known meter manager, and gets a connection chosen by protocol type. After releasing the
 * lock, it labels the connection and starts monitoring it. On detach, LostDevice looks the device
 * up by the hash of its device string, drops it from _foundDevices under the same lock, stops
 * monitoring, removes it from the connections manager and raises DeviceLost. _lock also serializes
 * the backing-file removal done when a connection dies completely.
 */
namespace BrireTo.SDK.BraviRa.Monitors
{
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Utilities;
    using BrireTo.SDK.BraviRa.Interface;
    using BrireTo.SDK.BraviRa.Utilities;
    using NeoSmart.AsyncLock;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading.Tasks;

    public partial class LocalMonitor : IMonitor, IDisposable
    {
        /// <summary>
        /// Serializes the attach bookkeeping, the removal from _foundDevices in LostDevice, and the
        /// persistence removal in Conn_DiedCompletely.
        /// </summary>
        private AsyncLock _lock;

        private AsyncLock _detectorLock;

        private bool _showHLD;

        public event EventHandler<ConnectionEventArgs> DeviceFound;

        public event AsyncEventHandler<ConnectionEventArgs> DeviceLost;

        /// <summary>
        /// Keyed by entry.DeviceString.GetHashCode(), the same key that LostDevice and the
        /// boot-mode cleanup use for lookup and removal.
        /// </summary>
        private Dictionary<int, IDaemonConnection> _foundDevices;

        /// <summary>
        /// Uses the same hash-code key as _foundDevices; the boot-mode path removes from it.
        /// </summary>
        private HashSet<int> _toProcess;

        private KnownMeterManager _deviceManager;

        private IPersistenceManager _options;

        private IDeviceDetector _detector;

        private IDaemonFactory _daemonFactory;

        public global::BrireTo.SDK.LorvaDex.Legacy.ConnectionType ConnectionType { get; }

        private static bool _shuttingDown;
        /// <summary>
        /// Write-only and static, so a value set here is shared by every LocalMonitor instance.
        /// </summary>
        public static bool ShuttingDown
        {
            set
            {
                _shuttingDown = value;
            }
        }

        public global::BrireTo.SDK.LorvaDex.Core.LogType Logging { get; }

        public LocalMonitor(KnownMeterManager devMan, IDeviceDetector detector, IDaemonFactory daemonFactory, bool showHLD = false)
        {
            _lock = new AsyncLock();
            _detectorLock = new AsyncLock();
            _showHLD = showHLD;
            _deviceManager = devMan;
            _options = global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.Persistence;
            _daemonFactory = daemonFactory;

            _detector = detector;
            // The handlers are subscribed before the first Trigger call, so attach and detach
            // events caused by that initial scan reach this monitor.
            _detector.Attached += _detector_Attached;
            _detector.Detached += _detector_Detached;

            _foundDevices = new Dictionary<int, IDaemonConnection>();
            _toProcess = new HashSet<int>();

            _detector.Trigger(true);
        }

        public void Refresh()
        {
            App.Logger.Log("Gathering USB devices...", LogType.FILE);
            _detector.Trigger(true);
        }

        public void Stop()
        {
            // Only connections that report IsConnected are stopped. Stop returns without waiting;
            // the continuation only writes debug output.
            if(_foundDevices.Count > 0)
            {
                // ToList calls Stop() once per connection right here. Without it, the lazy query
                // would run again, and call Stop again, each time the continuation enumerated it.
                IEnumerable<KeyValuePair<ILDConnection, Task>> stopping = _foundDevices.Where(a => a.Value.IsConnected)
                    .Select(a => new KeyValuePair<ILDConnection, Task>(a.Value, a.Value.Stop()))
                    .ToList();

                Task.WhenAll(stopping.Select(a => a.Value)).ContinueWith(t =>
                {
                    int total = stopping.Count();
                    int failedCount = stopping.Count(a => a.Value.IsFaulted);

                    // With 3 stopped and 2 failing, 2 > 1 logs the majority message. With 2
                    // stopped and 1 failing, 1 > 1 is false and nothing is written.
                    if(failedCount > 0 && failedCount == total)
                    {
                        System.Diagnostics.Debug.WriteLine($"All Devices Failed stopping");
                    }
                    else if(failedCount > total - failedCount)
                    {
                        System.Diagnostics.Debug.WriteLine($"more devices failed than succeeded");
                    }
                });
            }
        }

        private void _detector_Detached(object sender, DeviceDetectionEventArgs e)
        {
            LostDevice(e.Entry);
        }

        /// <summary>
        /// async void, so callers get no task back. Every exception thrown after the first await,
        /// including the protocol check below, is caught and written to debug output.
        /// </summary>
        private async void _detector_Attached(object sender, DeviceDetectionEventArgs e)
        {
            // Boot mode requires both a fixed product id and this monitor's ConnectionType being
            // LD. Only then is the switch request sent after monitoring starts.
            bool inBootMode = e.Entry.ProductId == "8423" && this.ConnectionType == global::BrireTo.SDK.LorvaDex.Legacy.ConnectionType.LD;

            var entry = e.Entry;
            var key = entry.DeviceString;

            try
            {
                IDaemonConnection conn;
                // Holding the lock across the known flag, the mapping injection, the meter manager
                // update and connection creation keeps concurrent attaches from interleaving those
                // steps.
                using (await _lock.LockAsync())
                {
                    bool authRequired = false;
                    if (!entry.IsKnown)
                    {
                        authRequired = true;
                        entry.IsKnown = true;
                        // Legacy library manages the mapping so as not to change parity of functioning in terms of which daemon a device is
                        // mapped to. A port is not generated in legacy as well.
                        App.LegacyMappingManager.InjectNewDevice(entry);
                    }

                    await global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.KnownMeterManager.AddOrUpdateAsync(entry);

                    // An unrecognized protocol throws here. The catch below swallows it, so no
                    // connection is labelled or monitored for that entry.
                    switch (entry.ProtocolType)
                    {
                        case "LDLEG":
                            conn = await TryGetConnectionAsync(entry, GetConnectionType(entry));
                            // Only LDLEG connections carry authRequired, which is true only when
                            // this attach first marked the entry as known.
                            conn.Properties.Add("authRequired", authRequired);
                            break;
                        case "LD":
                            // this routine will add it to foundDevices if not already existing, we need to only take action if it's actually new
                            conn = await TryGetConnectionAsync(entry, GetConnectionType(entry));
                            break;
                        default:
                            throw new ArgumentException($"Protocol needs to be LDLEG or LD but was {entry.ProtocolType}");
                    }
                }

                // this isn't set in the legacy method so we want to set it here
                conn.Label = key;
                // The callback passed here records the connect time, registers the connection,
                // forwards its arguments to DeviceFound and hooks DiedCompletely.
                await conn.StartMonitorAsync((a, b) =>
                {
                    conn.UpdateConnectTime(DateTime.Now);
                    global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.ConnectionsManager.AddOrUpdateConnection(conn);
                    DeviceFound?.Invoke(a, b);

                    // Removing before adding keeps exactly one subscription, even if the monitor
                    // callback runs more than once for the same connection.
                    conn.DiedCompletely -= Conn_DiedCompletely;
                    conn.DiedCompletely += Conn_DiedCompletely;
                });

                if (inBootMode)
                {
                    // The delay and the 250 ms timeout give a device in boot mode time to answer
                    // SWITCH_TO_APP. A device that accepts it goes through LostDevice, which finds
                    // it still tracked, and then drops its tracking entries.
                    await Task.Delay(500);
                    var resp = await conn.MakeRequest(new JsonRequest { Command = (int)CommandEnum.SWITCH_TO_APP }, 250);
                    if (!resp.NetworkOpFailed && !resp.TimedOut)
                    {
                        this.LostDevice(e.Entry);
                        this._foundDevices.Remove(e.Entry.DeviceString.GetHashCode());
                        this._toProcess.Remove(e.Entry.DeviceString.GetHashCode());
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Removes the persisted backing file of the dying connection under _lock. The sender is
        /// cast with as, so a sender that is not an IDaemonConnection leads to a null dereference.
        /// </summary>
        private async void Conn_DiedCompletely(object sender, EventArgs e)
        {
            using (await _lock.LockAsync())
            {
                global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.Persistence.RemoveDevice((sender as IDaemonConnection).BackingFile);
            }
        }

        private async void LostDevice(KnownMeterEntry entry)
        {
            // The lookup happens before taking the lock. A device that is not tracked, or is
            // detached twice, returns here without raising DeviceLost.
            if (!_foundDevices.TryGetValue(entry.DeviceString.GetHashCode(), out var connection))
            {
                return;
            }
            var key = entry.DeviceString;
            using (await _lock.LockAsync())
            {
                // Remove from dict after we've got the connection but before we stop monitoring else we'll have 
                // trouble grabbing it from the dict
                _foundDevices.Remove(entry.DeviceString.GetHashCode());
            }

            // Monitoring is stopped after the dictionary entry is gone. Only then is the
            // connection removed from the connections manager and DeviceLost raised with it.
            await connection.StopMonitorAsync();

            global::BrireTo.SDK.LorvaDex.Core.BrireTo.Instance.ConnectionsManager.RemoveFirstConnection(connection);

            DeviceLost?.Invoke(this, new ConnectionEventArgs(connection));
        }

        protected virtual void Dispose(bool disposing)
        {
            // The detector is disposed at most once; later calls do nothing because _isDisposed is
            // already set.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (this._detector != null)
                    {
                        _detector.Dispose();
                        _detector = null;
                    }
                }

                _isDisposed = true;
            }
        }

        private bool _isDisposed;

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
