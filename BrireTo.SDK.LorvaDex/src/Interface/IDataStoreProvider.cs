using System;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Creates the data stores the application works with.
    /// </summary>
    public interface IDataStoreProvider
    {
        /// <summary>
        /// The main data store.
        /// </summary>
        IDataStore DataStore { get; }

        /// <summary>
        /// The store of the downloaded projects.
        /// </summary>
        IDataStore ProjectStore { get; }

        /// <summary>
        /// The store of the selected meter ids.
        /// </summary>
        IDataStore SelectedStore { get; }

        /// <summary>
        /// The store of the meters' download policies.
        /// </summary>
        IDataStore DownloadStore { get; }

        IDataStore CreateDefaultDataStore();

        /// <summary>
        /// The options store for the given options-file version.
        /// </summary>
        IDataStore CreateDataStore(string version);

        IDataStore GetDataStore();

        /// <summary>
        /// The store holding the meter list at <paramref name="path"/>.
        /// </summary>
        IDataStore GetApiDataStore(string path);

        IPathProvider GetPathProvider();

        /// <summary>
        /// Applies <paramref name="change"/> to the main data store and writes it.
        /// </summary>
        void Commit(Action<IDataStore> change);
    }
}
