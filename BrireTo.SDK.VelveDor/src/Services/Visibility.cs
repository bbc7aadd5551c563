using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.Utilities;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// What the view models may show and use on the platform the application runs on.
    /// </summary>
    public class Visibility
    {
        private static Visibility s_default;
        private string _updatePath;

        /// <summary>
        /// The settings of the running application.
        /// </summary>
        public static Visibility Default
        {
            get => s_default ?? (s_default = new Visibility(CurrentPlatform()));
            set => s_default = value;
        }

        public Visibility(DevicePlatform platform)
        {
            Platform = platform;
        }

        public DevicePlatform Platform { get; }

        /// <summary>
        /// Whether the platform is a phone or tablet.
        /// </summary>
        public bool IsMobile => Platform == DevicePlatform.Android || Platform == DevicePlatform.iOS;

        /// <summary>
        /// The folder update files are kept in: the one set, else "Updates" in the application's
        /// data folder.
        /// </summary>
        public string UpdatePath
        {
            get
            {
                if (!string.IsNullOrEmpty(_updatePath))
                {
                    return _updatePath;
                }

                string dataFolder = IoC.Get<ILdEnvironment>()?.LocalDataFolder;
                if (string.IsNullOrEmpty(dataFolder))
                {
                    dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                return Path.Combine(dataFolder, "Updates");
            }
            set => _updatePath = value;
        }

        private static DevicePlatform CurrentPlatform()
        {
            if (OperatingSystem.IsAndroid())
            {
                return DevicePlatform.Android;
            }
            if (OperatingSystem.IsIOS())
            {
                return DevicePlatform.iOS;
            }
            if (OperatingSystem.IsBrowser())
            {
                return DevicePlatform.Edge;
            }
            if (OperatingSystem.IsMacOS())
            {
                return DevicePlatform.MacOS;
            }
            if (OperatingSystem.IsLinux())
            {
                return DevicePlatform.Linux;
            }
            return DevicePlatform.Windows;
        }
    }
}
