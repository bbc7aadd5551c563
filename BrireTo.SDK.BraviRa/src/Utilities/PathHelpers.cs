using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Folders the meter discovery keeps files in, below the application folder of the registered
    /// path provider (or the local application data folder when none is registered).
    /// </summary>
    public static class PathHelpers
    {
        public static string AppDir
        {
            get
            {
                if (SimpleIoc.Default.IsRegistered<IPathProvider>())
                {
                    string path = SimpleIoc.Default.GetInstance<IPathProvider>().DefAppPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        return path;
                    }
                }
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BraviRa");
            }
        }

        /// <summary>
        /// Folder of the downloaded meter catalogs, one "serial.json" per meter.
        /// </summary>
        public static string CatalogDir => Path.Combine(AppDir, "Catalog");

        /// <summary>
        /// Folder the legacy resource package is unpacked into.
        /// </summary>
        public static string LegacyDir => Path.Combine(AppDir, "Legacy");
    }
}
