namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System;
    using System.IO;
    using System.Reactive;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A single data file, optionally watched for writes and renames so FullPath follows the file.
    /// </summary>
    public class DataStore : IDataStore, IDisposable
    {
        private bool _isDisposed;
        private FileSystemWatcher _watcher;
        private System.Threading.Mutex _storeMutex;
        private string _fullPath;
        private IDisposable _watcherSubModifications;
        private IDisposable _watcherSubRename;
        private bool _monitoringFile;
        private DateTime _lastWriteTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataStore(string fullPath)
        {
            this.IsDisposed = false;
            this._fullPath = fullPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Res_NotifyClose(object sender, FileEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddChangedHandler(FileSystemEventHandler h)
        {
            this._watcher.Changed += h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveChangedHandler(FileSystemEventHandler h)
        {
            this._watcher.Changed -= h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileChanged(FileSystemEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRenamedHandler(RenamedEventHandler h)
        {
            this._watcher.Renamed += h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveRenamedHandler(RenamedEventHandler h)
        {
            this._watcher.Renamed -= h;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileRenamed(RenamedEventArgs e)
        {
            // Keeps the store pointing at the file's new name after a rename.
            this._fullPath = e.FullPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete()
        {
            // A null or empty path means there is nothing to delete.
            if (!string.IsNullOrEmpty(this._fullPath))
            {
                // The watcher is stopped first, so deleting the file does not raise events back
                // into this instance.
                if (this._monitoringFile)
                {
                    this.CleanUpWatcher();
                }
                File.Delete(this._fullPath);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MonitorFile()
        {
            // Calling this again is a no-op, so only one watcher is ever attached.
            if (!this._monitoringFile)
            {
                this._watcher = new FileSystemWatcher();
                // Splits the path at the last separator into a directory and a name. With no
                // separator num is -1 and Substring throws.
                int num = this._fullPath.LastIndexOf(Path.DirectorySeparatorChar);
                this._watcher.Path = this._fullPath.Substring(0, num);
                this._watcher.Filter = this._fullPath.Substring(num + 1);
                // Catches content writes, file creation and renames of the watched file.
                this._watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.FileName;
                this._watcher.EnableRaisingEvents = true;
                // Wrapping the events in observables means disposing the subscription removes the
                // handler.
                IObservable<EventPattern<FileSystemEventArgs>> source = Observable.FromEventPattern<FileSystemEventHandler, FileSystemEventArgs>(new Action<FileSystemEventHandler>(this.AddChangedHandler), new Action<FileSystemEventHandler>(this.RemoveChangedHandler));
                Func<EventPattern<FileSystemEventArgs>, FileSystemEventArgs> selector = change => change.EventArgs;
                this._watcherSubModifications = source.Select<EventPattern<FileSystemEventArgs>, FileSystemEventArgs>(selector).Subscribe<FileSystemEventArgs>(new Action<FileSystemEventArgs>(this.OnFileChanged));
                IObservable<EventPattern<RenamedEventArgs>> renameSource = Observable.FromEventPattern<RenamedEventHandler, RenamedEventArgs>(new Action<RenamedEventHandler>(this.AddRenamedHandler), new Action<RenamedEventHandler>(this.RemoveRenamedHandler));
                Func<EventPattern<RenamedEventArgs>, RenamedEventArgs> renameSelector = renamed => renamed.EventArgs;
                this._watcherSubRename = renameSource.Select<EventPattern<RenamedEventArgs>, RenamedEventArgs>(renameSelector).Subscribe<RenamedEventArgs>(new Action<RenamedEventArgs>(this.OnFileRenamed));
                // Set only after both subscriptions exist, so cleanup finds them in place.
                this._monitoringFile = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanUpWatcher()
        {
            // Subscriptions are disposed before the watcher so no handler runs on a disposed
            // watcher.
            if (this._watcherSubModifications != null)
            {
                this._watcherSubModifications.Dispose();
            }
            if (this._watcherSubRename != null)
            {
                this._watcherSubRename.Dispose();
            }
            this._watcher.EnableRaisingEvents = false;
            this._watcher.Dispose();
            this._monitoringFile = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                // The watcher is managed state, so it is only released on an explicit Dispose.
                if (disposing && this._monitoringFile)
                {
                    this.CleanUpWatcher();
                }
                this.IsDisposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
        }

        public virtual bool IsDisposed { [MethodImpl(MethodImplOptions.NoInlining)] set => 
            this._isDisposed = value; }

        public string FullPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._fullPath;
        }

        public event Func<IDataStore, Task> Changed;

        public DateTime LastWriteTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this._lastWriteTime;
        }
    }
}
