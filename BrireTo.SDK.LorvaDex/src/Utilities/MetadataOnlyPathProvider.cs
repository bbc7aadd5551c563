using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// The application's well-known folders, all under the application's own folder, with no
    /// options or log behind them; used where paths are needed before any service exists.
    /// </summary>
    public class MetadataOnlyPathProvider : IPathProvider
    {
        public string MasterLibPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public string DefAppPath => Path.Combine(GeneralUtilities.PersistenceFolder, "Documents");

        public string DefFilesPath => Path.Combine(DefAppPath, "Files");

        public string VersionedFileIndexName => "fileIndex.xml";
    }
}
