using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// The application's well-known folders worked out from the machine alone, with no options or
    /// log behind them; used where paths are needed before any service exists.
    /// </summary>
    public class MetadataOnlyPathProvider : IPathProvider
    {
        public string MasterLibPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public string DefAppPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BrireTo");

        public string DefFilesPath => Path.Combine(DefAppPath, "Files");

        public string VersionedFileIndexName => "fileIndex.xml";
    }
}
