using System.Collections.ObjectModel;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The shared view models and managers the file managers reach: the registered instance of
    /// each, else the one set here (a shared one made on first use for the managers).
    /// </summary>
    public static class VMLocator
    {
        private static G4Manager s_g4Manager;
        private static ObservableCollection<IG4Sensor> s_g4ConnectionManager;
        private static IMeterPortVerifier s_meterVM;
        private static SettingsFileIO s_settingsFileIO;
        private static ConversionViewModel s_conversionVM;

        /// <summary>
        /// The open instances of the G4 export.
        /// </summary>
        public static G4Manager G4Manager
        {
            get => IoC.Get<G4Manager>() ?? (s_g4Manager ?? (s_g4Manager = new G4Manager()));
            set => s_g4Manager = value;
        }

        /// <summary>
        /// The G4 sensors attached.
        /// </summary>
        public static ObservableCollection<IG4Sensor> G4ConnectionManager
        {
            get => IoC.Get<ObservableCollection<IG4Sensor>>() ?? (s_g4ConnectionManager ?? (s_g4ConnectionManager = new ObservableCollection<IG4Sensor>()));
            set => s_g4ConnectionManager = value;
        }

        /// <summary>
        /// The meter view model that checks its target port; null until the application sets one.
        /// </summary>
        public static IMeterPortVerifier MeterVM
        {
            get => IoC.Get<IMeterPortVerifier>() ?? s_meterVM;
            set => s_meterVM = value;
        }

        /// <summary>
        /// The settings file and meter folders in use.
        /// </summary>
        public static SettingsFileIO SettingsFileIO
        {
            get => IoC.Get<SettingsFileIO>() ?? (s_settingsFileIO ?? (s_settingsFileIO = new SettingsFileIO()));
            set => s_settingsFileIO = value;
        }

        /// <summary>
        /// The settings of file conversion.
        /// </summary>
        public static ConversionViewModel ConversionVM
        {
            get => IoC.Get<ConversionViewModel>() ?? (s_conversionVM ?? (s_conversionVM = new ConversionViewModel()));
            set => s_conversionVM = value;
        }
    }
}
