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
    }
}
