using System;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// Downloads the files of the meters in the background, a few meters at a time.
    /// </summary>
    public interface IAutomatedDownloadManager
    {
        /// <summary>
        /// Raised with each download progress report (a "downloadId" names the meter).
        /// </summary>
        event EventHandler<JObject> DownloadProgress;

        void Pause();

        void Resume();

        void StopMonitoring(IHasFiles connection);
    }
}
