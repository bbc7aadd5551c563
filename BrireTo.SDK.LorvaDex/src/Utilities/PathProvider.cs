using BrireTo.SDK.LorvaDex.Interface;
using System;
using System.IO;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public class PathProvider : IPathProvider
    {
        #region IPathProvider
        private string _appDataPath;
        private string _myDocsPath;

        private Lazy<IPersistenceManager> _lazyOptions;

        private readonly ILdEnvironment _ldEnvironment;

        /// <summary>
        /// User App default Path.
        /// </summary>
        public string DefAppPath
        {
            get
            {
                var result = _pathDefAppPath;
                // Trailing backslashes are trimmed but a length of at least 3 is kept, so "C:\"
                // stays as it is while "C:\App\\" becomes "C:\App".
                while (result.Length > 3 && result.EndsWith(@"\"))
                {
                    result = result.Substring(0, result.Length - 1);
                }

                return result;
            }
        }


        /// <summary>
        /// Path to use for saving user files (parents can Include)
        /// </summary>
        public string DefFilesPath => Path.Combine(DefAppPath, "Files");

        /// <summary>
        /// Name of the Versioned File Index file name to use (just the pure named file)
        /// </summary>
        public string VersionedFileIndexName => "fileIndex.xml";

        /// <summary>
        /// The machine's shared program data folder.
        /// </summary>
        public string MasterLibPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        #endregion IPathProvider

        #region "Protected"
        private ILogFile _log;

        private Lazy<ILogProvider> _logProviderGetter;

        private string _progFiles;
        private readonly string _manufacturingPath;

        private readonly string _pathDefAppPath = GetPathProgData.ConstDefAppPath;

        // Gain access to the options if it's set.
        private IPersistenceManager _optionsHidden;
        /// <summary>
        /// Fetches the log through the lazy provider on first use when the constructor did not set
        /// it.
        /// </summary>
        protected ILogFile Log => _log ?? (_log = _logProviderGetter.Value.Log);

        /// <summary>
        /// Gives access to the shared options file manager instance.
        /// </summary>
        protected IPersistenceManager Options => _optionsHidden ?? (_optionsHidden = _lazyOptions.Value);

        public PathProvider(ILogProvider logProvider, IPersistenceManager options, ILdEnvironment ldEnvironment)
        {
            _ldEnvironment = ldEnvironment;
            _log = logProvider.Log;
            _logProviderGetter = new Lazy<ILogProvider>(() => logProvider);
            _lazyOptions = new Lazy<IPersistenceManager>(() => options);

            // Set at once here, so the lazy wrapper in this constructor is never evaluated.
            _optionsHidden = options;
        }

        [PreferredConstructor]
        public PathProvider(Lazy<ILogProvider> logProviderGetter, Lazy<IPersistenceManager> options, ILdEnvironment ldEnvironment)
        {
            _ldEnvironment = ldEnvironment;
            _logProviderGetter = logProviderGetter;
            // Neither log nor options are resolved here; each waits for its first use, which lets
            // the two services depend on each other.
            _lazyOptions = options;
        }
        #endregion
    }
}
