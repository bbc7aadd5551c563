using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LDTranslateManagerStd;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.VelveDor.Interface;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using ReactiveUI;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    /// <summary>
    /// The file manager's messages, its requests for the meter's file list and the downloads of the
    /// files. Messages go out through the application's messenger; those that come back are
    /// handled by the handlers registered with <see cref="when(string, Func{string, Task{JObject}})"/>,
    /// the others by ProcessMessage.
    /// </summary>
    public partial class FileManagerViewModel
    {
        /// <summary>
        /// How long a file list request waits for the list.
        /// </summary>
        private static readonly TimeSpan s_fileListTimeout = TimeSpan.FromSeconds(30);

        private const string FileListMessage = "FileMgrList";

        private readonly Dictionary<string, Func<string, Task<JObject>>> _handlers = new Dictionary<string, Func<string, Task<JObject>>>(StringComparer.OrdinalIgnoreCase);
        private bool _isListening;
        private IHasFiles _connectionDescriptor;
        private DateTime _lastRefresh;
        private string _status;
        private CancellationTokenSource _downloadsCts = new CancellationTokenSource();
        private IDisposable _fileCountSubscription;
        private ReactiveCommand<Unit, Unit> _closeCommand;

        /// <summary>
        /// Whether a converted file is being exported.
        /// </summary>
        public ProgressFlag ConvertingG4 { get; } = new ProgressFlag();

        public IHasFiles ConnectionDescriptor
        {
            get => _connectionDescriptor ?? _target;
            set => SetProperty(ref _connectionDescriptor, value);
        }

        public DateTime LastRefresh
        {
            get => _lastRefresh;
            private set => SetProperty(ref _lastRefresh, value);
        }

        /// <summary>
        /// The meter's folders, by name: the listed entries of a folder type.
        /// </summary>
        public IReadOnlyDictionary<string, FileNode> FolderDict =>
            _fileListCache.Where(f => f.Value.Type.ContainsIgnoreCase("DIR") || f.Value.Type.ContainsIgnoreCase("FOLDER"))
                .ToDictionary(f => f.Key, f => f.Value);

        public DateTime? LastDownloadFileTime => _timeOfLastDownloadBlock == default(DateTime) ? (DateTime?)null : _timeOfLastDownloadBlock;

        /// <summary>
        /// What the manager is doing, as shown to the user.
        /// </summary>
        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        /// <summary>
        /// Whether every listed file was downloaded.
        /// </summary>
        public bool IsDirUp2Date => _fileListCache.Values.All(f => f.Downloaded);

        /// <summary>
        /// Whether the meter's port is connected.
        /// </summary>
        public bool IsActive => ConnectionDescriptor?.TargetDevicePort?.Connected ?? false;

        /// <summary>
        /// Stops the downloads and the handling of messages.
        /// </summary>
        public ReactiveCommand<Unit, Unit> CloseCommand => _closeCommand ?? (_closeCommand = ReactiveCommand.Create(Close));

        public void Cancel()
        {
            CancellationTokenSource previous = Interlocked.Exchange(ref _downloadsCts, new CancellationTokenSource());
            previous.Cancel();
            previous.Dispose();
            this._downloadsToDo.Clear();
            this.CancelDownload(null);
        }

        public async Task<bool> DownloadIni831C(CancellationToken token)
        {
            FileNode ini = this._fileListCache.Values
                .Where(f => string.Equals(Path.GetExtension(f.FileName), ".ini", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(f => f.DateTime)
                .FirstOrDefault();
            if (ini == null)
            {
                await this.getFileList(null).ConfigureAwait(false);
                ini = this._fileListCache.Values
                    .Where(f => string.Equals(Path.GetExtension(f.FileName), ".ini", StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(f => f.DateTime)
                    .FirstOrDefault();
            }

            if (ini == null)
            {
                return false;
            }

            bool done = await this.DownloadFileAsync(ini, token).ConfigureAwait(false);
            if (this._downloadsToDo.Count == 0)
            {
                this.DownloadsComplete?.Invoke(this, ConnectionDescriptor?.ConnectionId ?? 0);
            }
            return done;
        }

        #region Messages

        /// <summary>
        /// Handles the message <paramref name="name"/> with <paramref name="handler"/>, given the
        /// message's token.
        /// </summary>
        private void when(string name, Action<string> handler)
        {
            this.when(name, token =>
            {
                handler(token);
                return Task.FromResult(new JObject(new JProperty("success", true)));
            });
        }

        private void when(string name, Func<string, Task<JObject>> handler)
        {
            this._handlers[name] = handler ?? throw new ArgumentNullException(nameof(handler));
            if (!this._isListening)
            {
                this._isListening = true;
                Messenger.Default.Register<MessagePayload>(this, this.OnMessage);
            }
        }

        /// <summary>
        /// Sends the message now.
        /// </summary>
        private Task invoke(MessagePayload payload)
        {
            Messenger.Default.Send(payload);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends the message from the UI thread.
        /// </summary>
        private Task invokePost(MessagePayload payload) =>
            IoC.DispatcherHelper.BeginInvokeOnUi(() => Messenger.Default.Send(payload));

        private void OnMessage(MessagePayload payload)
        {
            if (payload == null || ReferenceEquals(payload.Sender, this) || string.IsNullOrEmpty(payload.MessageName))
            {
                return;
            }

            if (this._handlers.TryGetValue(payload.MessageName, out Func<string, Task<JObject>> handler))
            {
                string token = payload.Payload.TryGetValue("Token", out object value) ? value as string : payload.Message;
                _ = handler(token);
                return;
            }

            if (string.Equals(payload.MessageName, FileListMessage, StringComparison.OrdinalIgnoreCase))
            {
                // Only a list from this manager's meter is taken; a request for a list is none.
                if (!(payload.Target is JObject) || !ReferenceEquals(payload.Sender, ConnectionDescriptor))
                {
                    return;
                }
                this.LastRefresh = DateTime.Now;
            }
            this.ProcessMessage(payload);
        }

        /// <summary>
        /// Asks the meter for its file list and waits until the list is taken in (or the wait timed
        /// out). Files the meter no longer lists leave the list.
        /// </summary>
        private async Task getFileList(string token)
        {
            IHasFiles source = ConnectionDescriptor;
            JArray list = source == null ? null : await source.GetFileListAsync().ConfigureAwait(false);
            if (list == null)
            {
                return;
            }

            var names = new HashSet<string>(list.Select(f => f.Type == JTokenType.Object ? f.Value<string>("name") : null).Where(n => n != null));
            foreach (string gone in this._fileListCache.Keys.Where(k => !names.Contains(k)).ToList())
            {
                this._fileListCache.TryRemove(gone, out _);
            }

            var waiter = new TaskCompletionSource<JArray>(TaskCreationOptions.RunContinuationsAsynchronously);
            this._tcs = waiter;
            var reply = new MessagePayload(source, FileListMessage, new JObject { ["list"] = list });
            if (token != null)
            {
                reply.Payload["Token"] = token;
            }

            this.LastRefresh = DateTime.Now;
            this.SetHasMeter(true);
            this.ProcessMessage(reply);
            await Task.WhenAny(waiter.Task, Task.Delay(s_fileListTimeout)).ConfigureAwait(false);
        }

        /// <summary>
        /// The model of the local results database, where downloaded files are recorded.
        /// </summary>
        public FileManagerModel FileManagerModel
        {
            get => this._fileManagerModel;
            set => this._fileManagerModel = value;
        }

        /// <summary>
        /// Reads the meter's file list again.
        /// </summary>
        public Task UpdateFileListAsync() => this.getFileList(null);

        /// <summary>
        /// Downloads the named files, one after the other.
        /// </summary>
        public Task DownloadAsync(IEnumerable<string> names) => this.HandleFileListDownload(new JArray(names), null);

        /// <summary>
        /// Deletes the files on the meter (all of them when <paramref name="files"/> is null) and
        /// reads the list again.
        /// </summary>
        public async Task DeleteAsync(IList<FileNode> files)
        {
            IHasFiles source = ConnectionDescriptor;
            if (source == null)
            {
                return;
            }

            await source.DeleteFilesAsync(files).ConfigureAwait(false);
            await this.getFileList(null).ConfigureAwait(false);
        }

        /// <summary>
        /// Records the downloaded file in the local results database: a summary and index row for
        /// each record its translator reads, else the file's summary alone.
        /// </summary>
        private async Task SaveToResultsAsync(FileNode node)
        {
            if (this._fileManagerModel == null)
            {
                return;
            }

            string model = node.Model ?? ConnectionDescriptor?.DevModel ?? string.Empty;
            TranslateType type = model.ContainsIgnoreCase("831") || model.ContainsIgnoreCase("LxT") ? TranslateType.Slm
                : model.ContainsIgnoreCase("HVM") ? TranslateType.Hvm
                : TranslateType.Spartan;
            IList<ILDRecord> records = this._fileManagerModel.TranslateManager?.TranslateBinaryData(type, node.FullPathName, false, false, false).Item2
                ?? new List<ILDRecord>();
            if (records.Count == 0)
            {
                await this._fileManagerModel.SaveFileSummary(node.FullPathName).ConfigureAwait(false);
            }

            foreach (ILDRecord record in records)
            {
                await this._fileManagerModel.SaveFileSummary(record, node.FullPathName).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Raises the count's change whenever the published file list changes.
        /// </summary>
        private void whenGetFileCountChanged()
        {
            this._fileCountSubscription?.Dispose();
            this._fileCountSubscription = this.Changed
                .Where(e => e.PropertyName == nameof(this.FileList))
                .Subscribe(_ => this.UpdateFileCountChanged(this._fileList?.Count ?? 0));
        }

        private void RaisePropertyCountChanged() => this.RaisePropertyChanged(nameof(this.FileCount));

        private void OnEventRaised(EventHandler handler) => handler?.Invoke(this, EventArgs.Empty);

        #endregion

        #region Downloads

        /// <summary>
        /// Downloads the files named in <paramref name="fileNames"/> (names, or objects with a
        /// "name"), one after the other; raises <see cref="DownloadsComplete"/> at the end.
        /// </summary>
        private async Task HandleFileListDownload(JArray fileNames, string token)
        {
            IEnumerable<string> names = (fileNames ?? new JArray()).Select(t => t.Type == JTokenType.Object ? t.Value<string>("name") : t.Value<string>());
            foreach (string name in names.Where(n => !string.IsNullOrEmpty(n)))
            {
                if (this._fileListCache.TryGetValue(name, out FileNode node) && !node.Downloaded && !this._downloadsToDo.Contains(node))
                {
                    this._downloadsToDo.Enqueue(node);
                }
            }

            CancellationToken cancel = this._downloadsCts.Token;
            while (this._downloadsToDo.Count > 0 && !cancel.IsCancellationRequested)
            {
                FileNode next = this._downloadsToDo.Peek();
                await this.DownloadFileAsync(next, cancel).ConfigureAwait(false);
                if (this._downloadsToDo.Count > 0 && ReferenceEquals(this._downloadsToDo.Peek(), next))
                {
                    this._downloadsToDo.Dequeue();
                }
            }

            this.Downloading = false;
            this.DownloadsComplete?.Invoke(this, ConnectionDescriptor?.ConnectionId ?? 0);
            await this.getFileList(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes the meter's file into the meter folder; true when it was written whole.
        /// </summary>
        private async Task<bool> DownloadFileAsync(FileNode node, CancellationToken token)
        {
            IHasFiles source = ConnectionDescriptor;
            if (node == null || source == null || string.IsNullOrEmpty(node.FullPathName))
            {
                return false;
            }

            using (await this._downloadGate.LockAsync(token))
            {
                this.MeterRoot.EnsureDirectory();
                this._downloadInProgress = node;
                this.Downloading = true;
                this.Status = "Downloading...";
                node.Downloading = true;
                node.DownloadStatus = DownloadState.Downloading;

                long written = 0;
                bool success = false;
                var stream = new NotifyingFileStream(node.FullPathName, FileMode.Create);
                this._downloadFileStream = stream;
                stream.NotifyWrite += (sender, e) =>
                {
                    written += e.Count;
                    e.Written = written;
                    e.FileName = node.FileName;
                    this.LastDownloadBlockTime = DateTime.Now;
                    this.Stream_Written(sender, e);
                };

                try
                {
                    await source.DownloadFileAsync(node, stream, token).ConfigureAwait(false);
                    success = true;
                }
                catch (OperationCanceledException)
                {
                    node.DownloadStatus = DownloadState.Cancelled;
                }
                catch (Exception ex)
                {
                    node.DownloadStatus = DownloadState.Fail;
                    Log.Error($"Download of {node.FileName} failed", ex);
                }
                finally
                {
                    stream.Dispose();
                    node.Downloading = false;
                    this._downloadInProgress = null;
                    this._downloadFileStream = null;
                }

                if (!success)
                {
                    File.Delete(node.FullPathName);
                    this.Status = this.IsActive ? "Idle" : "Inactive";
                    return false;
                }

                node.DownloadStatus = DownloadState.Done;
                try
                {
                    await this.SaveToResultsAsync(node).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Error($"Recording {node.FileName} in the results failed", ex);
                }
                this.Stream_Closed(stream, new FileEventArgs { CompletedFile = node, FileName = node.FileName, Size = written });
                this.FileFinishedDownload?.Invoke(this, node.FullPathName);
                this.SendDownloadFinishedMsg(node);
                this.Status = this.IsDirUp2Date ? ": Idle - To Date" : "Idle";
                return true;
            }
        }

        private void Close()
        {
            this.Cancel();
            this._fileCountSubscription?.Dispose();
            Messenger.Default.Unregister<MessagePayload>(this);
            this._isListening = false;
            this.Status = "Closed";
        }

        #endregion
    }

    /// <summary>
    /// A yes/no state that is switched on and off, and tells who listens.
    /// </summary>
    public class ProgressFlag
    {
        private bool _value;

        public event EventHandler<bool> Changed;

        public bool Value => _value;

        public void Set(bool value)
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            Changed?.Invoke(this, value);
        }
    }
}
