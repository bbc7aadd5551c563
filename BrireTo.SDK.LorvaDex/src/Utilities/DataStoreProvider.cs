namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Builds data stores from the path provider and environment; MVVM Light uses this constructor
    /// when resolving. Options stores live in the environment's local data folder, the other
    /// stores in the application folder; a clone's files carry a "_Clone" suffix.
    /// </summary>
    public class DataStoreProvider : IDataStoreProvider
    {
        private const string OptionsFileName = "Options";
        private const string DataStoreFileName = "DataStore";
        private const string ProjectStoreFileName = "Projects";
        private const string SelectedStoreFileName = "Selected";
        private const string DownloadStoreFileName = "Downloads";
        private const string MeterListFileName = "MeterList";
        private const string CloneSuffix = "_Clone";
        private const string Extension = ".json";

        private readonly IPathProvider _pathProvider;
        private readonly ILdEnvironment _ldEnvironment;
        private readonly object _sync = new object();
        private readonly Dictionary<string, DataStore> _stores = new Dictionary<string, DataStore>(StringComparer.OrdinalIgnoreCase);

        [GalaSoft.MvvmLight.Ioc.PreferredConstructor, MethodImpl(MethodImplOptions.NoInlining)]
        public DataStoreProvider(IPathProvider pathProvider, ILdEnvironment ldEnvironment)
        {
            this._pathProvider = pathProvider;
            this._ldEnvironment = ldEnvironment;
        }

        public IDataStore DataStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.SharedStore(DataStoreFileName);
        }

        public IDataStore ProjectStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.SharedStore(ProjectStoreFileName);
        }

        public IDataStore SelectedStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.SharedStore(SelectedStoreFileName);
        }

        public IDataStore DownloadStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.SharedStore(DownloadStoreFileName);
        }

        /// <summary>
        /// The current options file, watched so outside edits are reported. Each call gives a
        /// new store, which its user disposes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataStore CreateDefaultDataStore()
        {
            return this.CreateWatchedStore(this._ldEnvironment.LocalDataFolder, this.FileName(OptionsFileName));
        }

        /// <summary>
        /// The options file of <paramref name="version"/> ("Options_4.json"); without a version,
        /// the current options file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataStore CreateDataStore(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return this.CreateDefaultDataStore();
            }
            return this.CreateWatchedStore(this._ldEnvironment.LocalDataFolder, this.FileName(OptionsFileName + "_" + version.Trim()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataStore GetDataStore()
        {
            return this.DataStore;
        }

        /// <summary>
        /// The store of the meter list file at <paramref name="path"/>, or of the application's
        /// own meter list when no path is given; the same path gives the same store.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataStore GetApiDataStore(string path)
        {
            string fullPath = string.IsNullOrWhiteSpace(path)
                ? System.IO.Path.Combine(this._pathProvider.DefAppPath, this.FileName(MeterListFileName))
                : System.IO.Path.GetFullPath(path.Trim());
            lock (this._sync)
            {
                if (!this._stores.TryGetValue(fullPath, out DataStore store))
                {
                    store = this.CreateWatchedStore(System.IO.Path.GetDirectoryName(fullPath), System.IO.Path.GetFileName(fullPath));
                    this._stores[fullPath] = store;
                }
                return store;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPathProvider GetPathProvider()
        {
            return this._pathProvider;
        }

        /// <summary>
        /// Runs <paramref name="change"/> on the main data store and writes it, one change at a
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit(Action<IDataStore> change)
        {
            if (change == null)
            {
                throw new ArgumentNullException(nameof(change));
            }
            IDataStore store = this.DataStore;
            lock (store)
            {
                change(store);
                store.Commit();
            }
        }

        /// <summary>
        /// The single store of <paramref name="name"/> in the application folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataStore SharedStore(string name)
        {
            string fullPath = System.IO.Path.Combine(this._pathProvider.DefAppPath, this.FileName(name));
            lock (this._sync)
            {
                if (!this._stores.TryGetValue(fullPath, out DataStore store))
                {
                    store = this.CreateWatchedStore(this._pathProvider.DefAppPath, this.FileName(name));
                    this._stores[fullPath] = store;
                }
                return store;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataStore CreateWatchedStore(string folder, string fileName)
        {
            if (string.IsNullOrEmpty(folder))
            {
                throw new InvalidOperationException($"No folder is known for {fileName}.");
            }
            // The watcher needs its folder to exist.
            this._ldEnvironment.CreateDirectory(folder);
            DataStore store = new DataStore(System.IO.Path.Combine(folder, fileName));
            store.MonitorFile();
            return store;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FileName(string name)
        {
            return name + (this._ldEnvironment.IsClone ? CloneSuffix : string.Empty) + Extension;
        }
    }
}
