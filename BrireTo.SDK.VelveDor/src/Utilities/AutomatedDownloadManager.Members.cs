using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Hands a meter's downloaded settings file (.ini) on, e.g. to the cloud.
    /// </summary>
    public interface IIniUploader
    {
        /// <summary>
        /// True when the file was taken and may be deleted.
        /// </summary>
        Task<bool> UploadAsync(int connectionId, FileInfo ini);
    }

    public partial class AutomatedDownloadManager
    {
        private readonly HashSet<int> _watched = new HashSet<int>();

        /// <summary>
        /// Raised with each download report: "downloadId" (the connection), "message", and "done"
        /// when the meter's downloads ended.
        /// </summary>
        public event EventHandler<JObject> DownloadProgress;

        /// <summary>
        /// Takes a meter connection into the automatic downloads.
        /// </summary>
        public void Monitor(IHasFiles connection)
        {
            if (connection == null)
            {
                return;
            }

            Add(_fileManagers, connection);
            Watch(connection.ConnectionId);
        }

        /// <summary>
        /// Follows the known meters: connections that came are taken in, those that went are let go,
        /// and on a reset the meters still known are queued again.
        /// </summary>
        private void Connections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object item in e.NewItems ?? new List<object>())
                    {
                        Take(item);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (object item in e.OldItems ?? new List<object>())
                    {
                        Let(item);
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    foreach (object item in e.OldItems ?? new List<object>())
                    {
                        Let(item);
                    }
                    foreach (object item in e.NewItems ?? new List<object>())
                    {
                        Take(item);
                    }
                    break;

                default:
                    var known = new HashSet<int>(_deviceSource.Select(entry => entry.Id));
                    foreach (int id in _fileManagers.Keys.Where(id => !known.Contains(id)).ToList())
                    {
                        StopMonitoring(_fileManagers[id].ConnectionDescriptor);
                        Remove(_fileManagers, id);
                        _watched.Remove(id);
                    }
                    foreach (KnownMeterEntry entry in _deviceSource)
                    {
                        QueueManagerForDownload(entry);
                    }
                    break;
            }
        }

        private void Take(object item)
        {
            if (item is IHasFiles connection)
            {
                Monitor(connection);
            }
            else if (item is KnownMeterEntry entry)
            {
                QueueManagerForDownload(entry);
            }
        }

        private void Let(object item)
        {
            int? id = (item as IHasFiles)?.ConnectionId ?? (item as KnownMeterEntry)?.Id;
            if (id.HasValue && _fileManagers.TryGetValue(id.Value, out IFileManagerViewModel manager))
            {
                StopMonitoring(manager.ConnectionDescriptor);
                Remove(_fileManagers, id.Value);
                _watched.Remove(id.Value);
            }
        }

        /// <summary>
        /// Reports each file a meter's manager finished.
        /// </summary>
        private void Watch(int id)
        {
            if (!_watched.Add(id) || !(_fileManagers.TryGetValue(id, out IFileManagerViewModel manager) && manager is FileManagerViewModel viewModel))
            {
                return;
            }

            viewModel.FileFinishedDownload += (sender, path) => Report(id, $"Downloaded {Path.GetFileName(path)}", false);
        }

        /// <summary>
        /// Queues the meter of <paramref name="entry"/> when a manager follows it.
        /// </summary>
        private void QueueManagerForDownload(KnownMeterEntry entry)
        {
            if (entry != null && _fileManagers.TryGetValue(entry.Id, out IFileManagerViewModel manager))
            {
                QueueManagerForDownload(manager.ConnectionDescriptor);
            }
        }

        /// <summary>
        /// Puts the connection in the queue (once) and starts downloads while slots are free; a
        /// connection without a manager gets one first.
        /// </summary>
        private void QueueManagerForDownload(IHasFiles connection)
        {
            if (connection == null || _paused)
            {
                return;
            }

            int id = connection.ConnectionId;
            if (!_fileManagers.ContainsKey(id))
            {
                Monitor(connection);
                return;
            }

            if (_downloadsWaiting.Contains(id) || _downloadsInProgress.ContainsKey(id))
            {
                return;
            }

            _downloadsWaiting.Enqueue(id);
            if (_downloadsInProgress.Count < MAX_SIMULTANIOUS_DOWNLOADERS)
            {
                AdvanceDownloadingQueue(0, false);
            }
        }

        /// <summary>
        /// Hands the meter's downloaded .ini files to the registered uploader and deletes those it
        /// took; without an uploader they stay. Reports that the meter's downloads are done.
        /// </summary>
        private async Task UploadAndDeleteIni(int id, IFileManagerViewModel manager)
        {
            var viewModel = manager as FileManagerViewModel;
            IIniUploader uploader = IoC.Get<IIniUploader>();
            IEnumerable<string> inis = viewModel?.FileListCache.Values
                .Where(f => f.Downloaded && string.Equals(Path.GetExtension(f.FileName), ".ini", StringComparison.OrdinalIgnoreCase))
                .Select(f => f.FullPathName)
                .Where(File.Exists)
                .ToList() ?? new List<string>();

            int uploaded = 0;
            foreach (string path in inis)
            {
                if (uploader == null)
                {
                    _log?.WriteLine("Automated Download: no uploader for {0}, kept", path);
                    continue;
                }

                if (await uploader.UploadAsync(id, new FileInfo(path)).ConfigureAwait(false))
                {
                    File.Delete(path);
                    uploaded++;
                }
            }

            Report(id, uploaded > 0 ? $"Uploaded {uploaded} settings file(s)" : "Downloads complete", true);
        }

        private void Report(int id, string message, bool done)
        {
            DownloadProgress?.Invoke(this, new JObject
            {
                ["downloadId"] = id,
                ["message"] = message,
                ["done"] = done,
            });
        }
    }
}
