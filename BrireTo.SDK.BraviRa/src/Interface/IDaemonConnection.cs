using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// A meter reached through a local daemon (a helper process or service that owns the USB
    /// link) over a JSON channel.
    /// </summary>
    public interface IDaemonConnection : ILDConnection
    {
        /// <summary>
        /// Name shown for the connection; the monitor sets it to the device path.
        /// </summary>
        new string Label { get; set; }

        /// <summary>
        /// Values callers attach to the connection (for example "authRequired").
        /// </summary>
        IDictionary<string, object> Properties { get; }

        /// <summary>
        /// File the daemon keeps the device's state in.
        /// </summary>
        string BackingFile { get; }

        /// <summary>
        /// True while the daemon channel is open.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// True while a request is waiting for its answer.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// When the meter was last reported up.
        /// </summary>
        DateTime ConnectTime { get; }

        /// <summary>
        /// Features the meter reported.
        /// </summary>
        SupportedFeaturesFlags SupportedFeatures { get; }

        /// <summary>
        /// Raised when the daemon is gone and does not come back.
        /// </summary>
        event EventHandler DiedCompletely;

        /// <summary>
        /// Asks the daemon to watch the device; <paramref name="deviceUp"/> is called each time
        /// the daemon reports the device up.
        /// </summary>
        Task StartMonitorAsync(EventHandler<ConnectionEventArgs> deviceUp);

        /// <summary>
        /// Tells the daemon to stop watching the device.
        /// </summary>
        Task StopMonitorAsync();

        /// <summary>
        /// Stops monitoring and closes the channel.
        /// </summary>
        Task Stop();

        void UpdateConnectTime(DateTime time);

        /// <summary>
        /// Sends <paramref name="request"/> and waits up to <paramref name="timeout"/> ms for the
        /// answer, sending it again up to <paramref name="retries"/> more times.
        /// </summary>
        Task<DaemonResponse> MakeRequest(JsonRequest request, int timeout = DaemonResponse.DefaultTimeout, int retries = 0);
    }
}
