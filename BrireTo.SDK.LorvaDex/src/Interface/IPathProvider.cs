namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Well-known folders and file names of the application.
    /// </summary>
    public interface IPathProvider
    {
        /// <summary>
        /// User application default path.
        /// </summary>
        string DefAppPath { get; }

        /// <summary>
        /// Folder for saving user files.
        /// </summary>
        string DefFilesPath { get; }

        string VersionedFileIndexName { get; }

        /// <summary>
        /// Root folder of the shared program data library.
        /// </summary>
        string MasterLibPath { get; }
    }
}
