using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// The services and options the device panel and the file managers read.
    /// </summary>
    public partial interface IPersistenceManager
    {
        /// <summary>
        /// Where the application logs.
        /// </summary>
        ILogProvider LogProvider { get; }

        /// <summary>
        /// The data stores of the application (meters, projects, downloads).
        /// </summary>
        IDataStoreProvider Provider { get; }

        /// <summary>
        /// Seconds between two status requests to a meter; zero turns status requests off.
        /// </summary>
        int StatusInterval { get; }

        bool IsConnectedToInternet { get; }

        /// <summary>
        /// After how many days the file list of a meter is downloaded again.
        /// </summary>
        int DownloadFileRefreshDays { get; }

        /// <summary>
        /// How exported files are named and sorted into folders.
        /// </summary>
        ExportScheme ExportScheme { get; }
    }
}
