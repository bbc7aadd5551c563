using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// The file manager of one meter: its folders and files, and their downloads.
    /// </summary>
    public interface IFileManagerViewModel
    {
        /// <summary>
        /// Raised when the meter's file list changed.
        /// </summary>
        event EventHandler FileCountChanged;

        /// <summary>
        /// Raised with the connection id when all downloads are done.
        /// </summary>
        event EventHandler<int> DownloadsComplete;

        /// <summary>
        /// The connection the files come from.
        /// </summary>
        IHasFiles ConnectionDescriptor { get; set; }

        /// <summary>
        /// When the file list was last read.
        /// </summary>
        DateTime LastRefresh { get; }

        /// <summary>
        /// The meter's folders, by name.
        /// </summary>
        IReadOnlyDictionary<string, FileNode> FolderDict { get; }

        /// <summary>
        /// When the last block of a download was written; null while nothing was downloaded.
        /// </summary>
        DateTime? LastDownloadFileTime { get; }

        /// <summary>
        /// Stops the running downloads.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Downloads the meter's settings file (.ini); true when it was written.
        /// </summary>
        Task<bool> DownloadIni831C(CancellationToken token);
    }
}
