using System.Net.NetworkInformation;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// The services and options the device panel and the file managers read; the options are read
    /// by their names.
    /// </summary>
    public partial interface IPersistenceManager
    {
        /// <summary>
        /// Where the application logs.
        /// </summary>
        ILogProvider LogProvider => LDApp.Instance.LogProvider;

        /// <summary>
        /// The data stores of the application (meters, projects, downloads): the provider
        /// registered in the default container; null when none is.
        /// </summary>
        IDataStoreProvider Provider =>
            SimpleIoc.Default.IsRegistered<IDataStoreProvider>() ? SimpleIoc.Default.GetInstance<IDataStoreProvider>() : null;

        /// <summary>
        /// Seconds between two status requests to a meter; zero (requests off) while none is stored.
        /// </summary>
        int StatusInterval => Get<int>(nameof(StatusInterval));

        bool IsConnectedToInternet => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// After how many days the file list of a meter is downloaded again; zero (every time)
        /// while none is stored.
        /// </summary>
        int DownloadFileRefreshDays => Get<int>(nameof(DownloadFileRefreshDays));

        /// <summary>
        /// How exported files are named and sorted into folders: the stored scheme, else the
        /// default one.
        /// </summary>
        ExportScheme ExportScheme => Get<ExportScheme>(nameof(ExportScheme)) ?? new ExportScheme();
    }
}
