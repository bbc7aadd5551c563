namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.IO;
    using System.Reflection;

    public static class GeneralUtilities
    {
        /// <summary>
        /// Where the application keeps its own files: its folder under the user's local
        /// application data.
        /// </summary>
        public static string PersistenceFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) is string local && local.Length > 0 ? local : Path.GetTempPath(),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "BrireTo");

        /// <summary>
        /// The path of a file (or folder) of that name among the application's own files.
        /// </summary>
        public static string GetPersistenceFile(string name)
        {
            return Path.Combine(PersistenceFolder, name ?? string.Empty);
        }
    }
}
