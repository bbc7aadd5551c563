using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.Interface;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    /// <summary>
    /// The settings file in use: the folder below which each meter's files are kept.
    /// </summary>
    public class SettingsFile
    {
        public string BaseFolder { get; set; }
    }

    /// <summary>
    /// Knows where the files of the current meter go: a folder named after the meter below the
    /// settings file's base folder (the application's data folder, "Meters", unless set).
    /// </summary>
    public class SettingsFileIO : ISettingsFileIO
    {
        public SettingsFileIO()
            : this(DefaultBaseFolder())
        {
        }

        public SettingsFileIO(string baseFolder)
        {
            SettingsFile = new SettingsFile { BaseFolder = baseFolder };
        }

        public SettingsFile SettingsFile { get; }

        /// <summary>
        /// The name of the current meter's folder; none puts the files in the base folder.
        /// </summary>
        public string MeterName { get; set; }

        public string MeterPath => Path.Combine(SettingsFile.BaseFolder ?? string.Empty, MeterName ?? string.Empty);

        public DirectoryInfo MeterFolder => new DirectoryInfo(string.IsNullOrEmpty(MeterPath) ? "." : MeterPath);

        private static string DefaultBaseFolder()
        {
            string dataFolder = IoC.Get<ILdEnvironment>()?.LocalDataFolder;
            if (string.IsNullOrEmpty(dataFolder))
            {
                dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
            return Path.Combine(dataFolder, "Meters");
        }
    }
}
