using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The user's settings of the application.
    /// </summary>
    public static class GlobalSettings
    {
        private static AppSettings s_appSettings;

        public static AppSettings AppSettings
        {
            get => s_appSettings ?? (s_appSettings = new AppSettings());
            set => s_appSettings = value;
        }
    }

    /// <summary>
    /// The user's settings, kept in the options of the application (the registered
    /// <see cref="IPersistenceManager"/>) under their names; while there are no options they live
    /// in this object only.
    /// </summary>
    public class AppSettings
    {
        private readonly IPersistenceManager _options;
        private bool _addMetaToG4File;
        private string _userName;
        private string _userLocation;
        private string _job;
        private string _note;
        private bool _deleteFilesAfterOpenCsvFolder;

        public AppSettings()
            : this(IoC.Get<IPersistenceManager>())
        {
        }

        public AppSettings(IPersistenceManager options)
        {
            _options = options;
        }

        /// <summary>
        /// Whether the user, location, job and note are written into converted files.
        /// </summary>
        public bool AddMetaToG4File
        {
            get => Read(nameof(AddMetaToG4File), _addMetaToG4File);
            set => Write(nameof(AddMetaToG4File), ref _addMetaToG4File, value);
        }

        public string UserName
        {
            get => Read(nameof(UserName), _userName);
            set => Write(nameof(UserName), ref _userName, value);
        }

        public string UserLocation
        {
            get => Read(nameof(UserLocation), _userLocation);
            set => Write(nameof(UserLocation), ref _userLocation, value);
        }

        public string Job
        {
            get => Read(nameof(Job), _job);
            set => Write(nameof(Job), ref _job, value);
        }

        public string Note
        {
            get => Read(nameof(Note), _note);
            set => Write(nameof(Note), ref _note, value);
        }

        /// <summary>
        /// Whether the other files of a meter's folder are deleted once its CSV folder was opened.
        /// </summary>
        public bool DeleteFilesAfterOpenCsvFolder
        {
            get => Read(nameof(DeleteFilesAfterOpenCsvFolder), _deleteFilesAfterOpenCsvFolder);
            set => Write(nameof(DeleteFilesAfterOpenCsvFolder), ref _deleteFilesAfterOpenCsvFolder, value);
        }

        private T Read<T>(string name, T local) => _options != null ? _options.GetOrSet(name, local) : local;

        private void Write<T>(string name, ref T local, T value)
        {
            local = value;
            _options?.Set(SettingsSubKey, name, value);
        }

        /// <summary>
        /// The options key the settings are written below.
        /// </summary>
        public const string SettingsSubKey = "Settings";
    }
}
