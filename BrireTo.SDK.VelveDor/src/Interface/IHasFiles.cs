using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// A meter connection whose files can be listed and downloaded.
    /// </summary>
    public interface IHasFiles
    {
        int ConnectionId { get; }

        string ConnectionKey { get; }

        /// <summary>
        /// The meter's hardware address, as hex digits.
        /// </summary>
        string SerialNumberHex { get; }

        /// <summary>
        /// The model the meter reports: its model number, or a name such as "831-B".
        /// </summary>
        string DevModel { get; }

        /// <summary>
        /// The meter's settings requests.
        /// </summary>
        ITelemetryOperations TelemetryOperations { get; }

        /// <summary>
        /// The port the files come over.
        /// </summary>
        ITargetDevicePort TargetDevicePort { get; }

        /// <summary>
        /// Writes the meter's file <paramref name="file"/> into <paramref name="destination"/>.
        /// </summary>
        Task DownloadFileAsync(FileNode file, Stream destination, CancellationToken token);

        /// <summary>
        /// The meter's files, as it lists them; null when it has none to list.
        /// </summary>
        Task<JArray> GetFileListAsync();

        /// <summary>
        /// Deletes <paramref name="files"/> on the meter; all its files when null.
        /// </summary>
        Task DeleteFilesAsync(System.Collections.Generic.IList<FileNode> files);
    }

    /// <summary>
    /// Reads and writes a meter's settings (its "settings" array of item groups) as JSON.
    /// </summary>
    public interface ITelemetryOperations
    {
        /// <summary>
        /// The meter's settings, as JSON text.
        /// </summary>
        Task<string> PushGetConfigRequestAsync();

        /// <summary>
        /// Queues <paramref name="config"/> to be written to the meter; false when it was refused.
        /// </summary>
        Task<bool> EnqueueSetConfigRequestAsync(JObject config);
    }

    /// <summary>
    /// A port a meter is reached over.
    /// </summary>
    public interface ITargetDevicePort
    {
        BrireTo.SDK.VelveDor.Utilities.PortState State { get; }

        bool Connected => State == BrireTo.SDK.VelveDor.Utilities.PortState.Ready;

        /// <summary>
        /// Sends a command to the meter.
        /// </summary>
        Task<JObject> SendAsync(string command);
    }
}
