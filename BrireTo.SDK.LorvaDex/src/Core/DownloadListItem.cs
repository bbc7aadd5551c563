using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// A meter of the download list: a known-meter entry read for its download policy.
    /// </summary>
    public class DownloadListItem : KnownMeterEntry
    {
        public DownloadListItem()
        {
        }

        /// <summary>
        /// A download-list item with the identity and download policy of <paramref name="entry"/>.
        /// </summary>
        public DownloadListItem(KnownMeterEntry entry)
        {
            Id = entry.Id;
            SerialNumber = entry.SerialNumber;
            Nickname = entry.Nickname;
            MeterType = entry.MeterType;
            MeterOption = entry.MeterOption;
            AutoDownload = entry.AutoDownload;
            AutoDelete = entry.AutoDelete;
        }

        /// <summary>
        /// The meters of the download store of the registered data-store provider; none when no
        /// provider is registered.
        /// </summary>
        public static IEnumerable<DownloadListItem> ReadDownloadedFiles()
        {
            if (!SimpleIoc.Default.IsRegistered<IDataStoreProvider>())
            {
                return Enumerable.Empty<DownloadListItem>();
            }
            IDataStore store = SimpleIoc.Default.GetInstance<IDataStoreProvider>().DownloadStore;
            return store.Items.Select(entry => entry as DownloadListItem ?? new DownloadListItem(entry)).ToList();
        }
    }
}
