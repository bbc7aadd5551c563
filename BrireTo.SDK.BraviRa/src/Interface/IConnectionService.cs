/*
 * Declares how callers drive the connection server: Initialize is handed the JObject message
 * channel and the process service, after which requests are addressed to meters by an integer id,
 * and news comes back through the events. Results reach the caller through these events and
 * through the tasks the connect methods return.
 */
using System;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Talks to the connection server: which meters its beacons see, and requests to them.
    /// </summary>
    public interface IConnectionService : IDisposable
    {
        event EventHandler<ConnectionAggregationEventArgs> ConnectionChange;
        event EventHandler<KnownMeterEntry> Resolved;
        event EventHandler<KnownMeterEntry> Discovered;
        event EventHandler<bool> UpdateAutoDownloadState;
        event EventHandler<DuplicateResolutionEventArgs> DuplicateFound;
        event EventHandler<JObject> ExportRequested;
        event EventHandler Disconnected;

        /// <summary>
        /// Pause, Logging and Listening are write-only; the interface gives no way to read their
        /// current values back.
        /// </summary>
        bool Pause { set; }
        LogType Logging { set; }
        bool Listening { set; }

        void Initialize(ILDMessageChannel<JObject> serverConnection, ILDProcessService procService, bool isRestart = false);

        void SerializeKnownMeters();

        void Export(JObject request);

        void RequestViewState(int id);

        void RequestSyncState(int id, DeviceState state);

        void RequestUpdateClock(int id, DateTime time, uint timeZone, bool dst);

        void RequestSaveForBackup(int id);

        void RequestSetBitRate(int id, int bitRate);

        /// <summary>
        /// Asks the server to use <paramref name="host"/>:<paramref name="port"/> for the meter
        /// <paramref name="id"/>.
        /// </summary>
        void UpdateTCPSettings(int id, string host, ushort port, bool? secure, bool fixedSite);

        /// <summary>
        /// Here secure is a nullable bool, while Reconnect takes a plain bool, so callers of
        /// Reconnect must choose a value.
        /// </summary>
        Task<JObject> LaunchConnectionServerAndGetInitialResponse(string host, ushort port, bool? secure, int parentId, bool fixedSite, string nickname);

        /// <summary>
        /// This overload returns void, so a caller that wants to await the outcome passes tcs; tcs
        /// is optional and defaults to null.
        /// </summary>
        void Reconnect(string host, ushort port, bool secure, int parentId, string nickname, TaskCompletionSource<bool> tcs = null);

        void Reconnect();

        Task<bool> Connect();
    }
}
