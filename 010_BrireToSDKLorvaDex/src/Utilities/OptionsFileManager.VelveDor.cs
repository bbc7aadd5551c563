using System.Net.NetworkInformation;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public partial class OptionsFileManager
    {
        /// <summary>
        /// The application's log provider.
        /// </summary>
        public ILogProvider LogProvider => LDApp.Instance.LogProvider;

        /// <summary>
        /// The data store provider registered in the default container; null when none is.
        /// </summary>
        public IDataStoreProvider Provider =>
            SimpleIoc.Default.IsRegistered<IDataStoreProvider>() ? SimpleIoc.Default.GetInstance<IDataStoreProvider>() : null;

        /// <summary>
        /// The stored value; zero (status requests off) while none is stored.
        /// </summary>
        public int StatusInterval => Get<int>(nameof(StatusInterval));

        public bool IsConnectedToInternet => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// The stored value; zero (download every time) while none is stored.
        /// </summary>
        public int DownloadFileRefreshDays => Get<int>(nameof(DownloadFileRefreshDays));

        /// <summary>
        /// The stored scheme, else the default one.
        /// </summary>
        public ExportScheme ExportScheme => Get<ExportScheme>(nameof(ExportScheme)) ?? new ExportScheme();
    }
}
