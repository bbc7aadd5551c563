using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    public static class DataStoreProviderExtensions
    {
        /// <summary>
        /// Marks as downloaded the files of <paramref name="files"/> (all the manager's listed
        /// files when null) that are already in <paramref name="devicePath"/>, so they are not
        /// fetched again; returns the files marked.
        /// </summary>
        public static Task<IReadOnlyList<FileNode>> HandleDownloadedFileListAsync(this IDataStoreProvider provider,
            IEnumerable<FileNode> files, string devicePath, FileManagerViewModel manager)
        {
            IEnumerable<FileNode> candidates = files ?? manager?.FileListCache.Values ?? Enumerable.Empty<FileNode>();
            return Task.Run(() =>
            {
                var marked = new List<FileNode>();
                if (string.IsNullOrEmpty(devicePath) || !Directory.Exists(devicePath))
                {
                    return (IReadOnlyList<FileNode>)marked;
                }

                foreach (FileNode file in candidates.Where(f => !string.IsNullOrEmpty(f.FileName)))
                {
                    if (file.DownloadStatus != DownloadState.Done && File.Exists(Path.Combine(devicePath, file.FileName)))
                    {
                        file.DownloadStatus = DownloadState.Done;
                        marked.Add(file);
                    }
                }
                return (IReadOnlyList<FileNode>)marked;
            });
        }
    }
}
