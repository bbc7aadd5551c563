using BrireTo.SDK.VelveDor.Interface;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Null automated download manager.
    /// </summary>
    public class NullAutomatedDownloadManager : IAutomatedDownloadManager
    {
        /// <summary>
        /// Never raised: nothing is downloaded.
        /// </summary>
        public event System.EventHandler<Newtonsoft.Json.Linq.JObject> DownloadProgress { add { } remove { } }

        /// <summary>
        /// Pause this instance.
        /// </summary>
        public void Pause()
        {
        }

        /// <summary>
        /// Resume this instance.
        /// </summary>
        public void Resume()
        {
        }

        /// <summary>
        /// Stops the monitoring.
        /// </summary>
        /// <param name="connection">Connection.</param>
        public void StopMonitoring(IHasFiles connection)
        {
        }
    }

    /// <summary>
    /// Null job manager.
    /// </summary>
    public class NullJobManager : BrireTo.SDK.BraviRa.Interface.IJobManager
    {
        /// <summary>
        /// All members do nothing, so this can be used where no job handling is wanted, and Dispose
        /// may be called any number of times.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }
}
