namespace BrireTo.SDK.BraviRa.Monitors
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using BrireTo.SDK.BraviRa.Legacy;
    using BrireTo.SDK.BraviRa.Utilities;
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Legacy;
    using Newtonsoft.Json.Linq;
    using static BrireTo.SDK.LorvaDex.Legacy.Helpers;

    /// <summary>
    /// The scan: every scan period the TCP list is updated and each monitored endpoint asked for
    /// its meter (its type from its status, then its build information). A meter that answers is
    /// found; one that was found and no longer answers is lost.
    /// </summary>
    public partial class TcpMonitor
    {
        private int _scanning;

        /// <summary>
        /// Updates the TCP list (which scans) every scan period until the monitor stops.
        /// </summary>
        protected void ScanLoop()
        {
            int loopId = Interlocked.Increment(ref _curLoopId);
            _running = true;
            Task.Run(async () =>
            {
                while (_running && !_scanningStopped && loopId == _curLoopId)
                {
                    UpdateTcpList();
                    await Task.Delay(_scanPeriod).ConfigureAwait(false);
                }
            });
        }

        protected void StopScanning()
        {
            _running = false;
            _scanningStopped = true;
            lock (_lock)
            {
                _foundDevices.Values.ToList().ForEach(connection => connection.Dispose());
                _foundDevices.Clear();
            }
        }

        /// <summary>
        /// Asks every monitored endpoint for its meter; a scan that is due while one runs is
        /// skipped.
        /// </summary>
        private async void ScanEndpoints()
        {
            if (_scanningStopped || Interlocked.Exchange(ref _scanning, 1) == 1)
                return;
            try
            {
                foreach (var endpoint in _monitoredEndPoints.ToList())
                {
                    if (_scanningStopped)
                        return;
                    await ScanEndpoint(endpoint).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                ex.Data["LOCATION"] = "TCPMONITOR:SCANENDPOINTS";
                WriteFault(ex);
            }
            finally
            {
                Interlocked.Exchange(ref _scanning, 0);
            }
        }

        private async Task ScanEndpoint(EndpointEntry endpoint)
        {
            string address = $"{(endpoint.NeedsResolution ? endpoint.ResolvedIpAddress : endpoint.IpAddress)}:{endpoint.Port}";
            bool secure = endpoint.Security != Security.None;
            MeterType type = await _deviceQuery.GetMeterType(secure, address).ConfigureAwait(false);
            JObject status = type == MeterType.Unknown ? null : await _deviceQuery.GetBuildInfo(secure, address, false).ConfigureAwait(false);
            bool mapped;
            bool connected;
            lock (_lock)
            {
                mapped = _deviceMap.TryGetValue(endpoint, out int hash);
                connected = mapped && _foundDevices.ContainsKey(hash);
            }
            if (status == null)
            {
                if (mapped)
                {
                    lock (_lock)
                    {
                        if (_foundDevices.TryGetValue(_deviceMap[endpoint], out var connection))
                        {
                            connection.Dispose();
                            _foundDevices.Remove(_deviceMap[endpoint]);
                        }
                        _deviceMap.Remove(endpoint);
                    }
                    LostDevice(endpoint);
                }
                return;
            }
            if (connected)
                return;
            string serialNumber = (string)status[MeterStatusKeys.SerialNumber];
            int index = _monitoredEndPoints.IndexOf(endpoint);
            var known = _deviceManager.Items.FirstOrDefault(d => d.MonitorIndex == index)
                        ?? new KnownMeterEntry { IpAddress = endpoint.IpAddress, Port = endpoint.Port };
            // A meter added by its address is known by its serial number from its first answer.
            if (string.IsNullOrWhiteSpace(known.SerialNumber))
                known.SerialNumber = serialNumber;
            FoundDevice(endpoint, type, serialNumber, status, known, secure, endpoint.Security);
        }
    }
}
