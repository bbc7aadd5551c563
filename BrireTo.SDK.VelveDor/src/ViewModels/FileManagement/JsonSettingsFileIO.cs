/*
 * Opens and saves settings as JSON through the shared file dialog service, starting in one setup
 * folder and filtering by one extension. Opening parses the chosen file into a JObject and
 * overwrites its DeviceType field: the caller's device type is mapped to a meter type, then back
 * to a device type. Saving writes the given JObject's text to the chosen path, with the extension
 * forced to the configured one. Both operations return null when the dialog is not confirmed.
 * After a confirmed dialog, both write the dialog's ShowFileRepository3Dialog choice back to
 * global settings and save them.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.DalvaTor.Interface;
using BrireTo.SDK.DalvaTor.ViewModels;
using BrireTo.SDK.LDDialogServiceStd.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using Newtonsoft.Json.Linq;
using Splat;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    public partial class JsonSettingsFileIO : ISettingsFileIO
    {
        #region Properties

        public string DialogFilter { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string Extension { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        #endregion
        #region Fields

        /// <summary>
        /// Keyed by adapter selector KEY and holding its SETUP_ROOT. Filled once in the static
        /// constructor.
        /// </summary>
        private static Dictionary<string, string> _spartanSetupFolderOverride;

        private string _setupRoot;
        private string _dialogFilter;
        private string _extension;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// setupRoot is made absolute against the current directory. extension must not be null.
        /// For example, "Settings" and "Json" give the filter "Settings (JSON)|*.json;*.JSON", and
        /// Extension becomes "json".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JsonSettingsFileIO(string setupRoot, string fileDescription, string extension)
        {
            this._setupRoot = Path.GetFullPath(setupRoot);

            var extensionLower = extension.ToLower();
            var extensionUpper = extension.ToUpper();
            this._dialogFilter = $"{fileDescription} ({extensionUpper})|*.{extensionLower};*.{extensionUpper}";
            this._extension = extensionLower;
            this.DialogFilter = this._dialogFilter;
            this.Extension = this._extension;
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Runs once, before the type is first used, so the override table is filled before any
        /// instance exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static JsonSettingsFileIO()
        {
            // Special meter types that save their setup files into different folders than the general theory
            JsonSettingsFileIO._spartanSetupFolderOverride = new Dictionary<string, string>
            {
                { Mx130AdapterSelector.KEY, Mx130AdapterSelector.SETUP_ROOT },
                { M130AdapterSelector.KEY,  M130AdapterSelector.SETUP_ROOT },
            };
        }
        /// <summary>
        /// The dialog model's Initialization is awaited before it is shown. A result of false or
        /// null both return null. Only the first name is used, since MultiSelect is off. If reading
        /// or parsing throws, the exception propagates and the preference is not saved. Because
        /// getDefault is true, there is no prompt: M250_2 maps to MeterType.M250 and back to
        /// DeviceType.M250, which is stored as its int value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<JObject> OpenObject(DeviceType deviceType)
        {
            var shouldShowFileDialog = Locator.Current.GetService<IGlobalSettings>().LegacyVariables["ShowFileRepository3Dialog"];
            var fileDialog = new FileDialogViewModel
            {
                Title = "Open Settings File",
                Filter = this._dialogFilter,
                MultiSelect = false,
                DirectoryName = this._setupRoot,
                ShouldShowFileDialog = shouldShowFileDialog,
            };

            await fileDialog.Initialization;
            var result = await Locator.Current.GetService<GlobalViewModel>().FileDialogService.ShowOpenDialog(fileDialog);
            if (result != true)
            {
                return null;
            }

            var fileName = fileDialog.FullFileNames[0];
            var content = File.ReadAllText(fileName);
            var settings = JObject.Parse(content);

            Locator.Current.GetService<IGlobalSettings>().LegacyVariables["ShowFileRepository3Dialog"] = fileDialog.ShouldShowFileDialog;
            Locator.Current.GetService<IGlobalSettings>().Save();

            var type = await GetMeterTypeFromDeviceType(deviceType, true);
            settings["DeviceType"] = (int)GetDeviceTypeFromMeterType(fileName, type);

            return settings;
        }

        /// <summary>
        /// A null settings object returns before any dialog appears. Path.ChangeExtension replaces
        /// or adds the extension, so "site.txt" becomes "site.json" when Extension is "json".
        /// WriteAllText overwrites an existing file. The same JObject is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<JObject> SaveObjectAs(JObject settings)
        {
            if (settings == null)
            {
                return null;
            }

            // Handle the save
            var shouldShowFileDialog = Locator.Current.GetService<IGlobalSettings>().LegacyVariables["ShowFileRepository3Dialog"];
            var fileDialog = new FileDialogViewModel
            {
                Title = "Select Destination Settings File",
                Filter = this._dialogFilter,
                MultiSelect = false,
                DirectoryName = this._setupRoot,
                ShouldShowFileDialog = shouldShowFileDialog,
            };

            await fileDialog.Initialization;
            var result = await Locator.Current.GetService<GlobalViewModel>().FileDialogService.ShowSaveDialog(fileDialog);
            if (result != true)
            {
                return null;
            }

            var decoratedFullFileName = fileDialog.FullFileNames[0];
            var json = settings.ToString();

            // Ensure extension is correct
            decoratedFullFileName = Path.ChangeExtension(decoratedFullFileName, this._extension);

            // Actual save
            File.WriteAllText(decoratedFullFileName, json);

            Locator.Current.GetService<IGlobalSettings>().LegacyVariables["ShowFileRepository3Dialog"] = fileDialog.ShouldShowFileDialog;
            Locator.Current.GetService<IGlobalSettings>().Save();

            return settings;
        }

        #endregion
        #region Private

        /// <summary>
        /// Collapses device types into meter types. The M241, M260 and M28X families all become
        /// Spartan, and Spartan430 becomes M130. Device types that are not listed return
        /// default(MeterType). With getDefault set, as OpenObject passes, the M250 family maps
        /// straight to M250.
        /// </summary>
        private static async Task<MeterType> GetMeterTypeFromDeviceType(DeviceType deviceType, bool getDefault)
        {
            var correctType = default(MeterType);
            switch (deviceType)
            {
                case DeviceType.Spartan:
                    correctType = MeterType.Spartan;
                    break;

                case DeviceType.Spartan430:
                    correctType = MeterType.M130;
                    break;

                case DeviceType.M2:
                case DeviceType.M241:
                case DeviceType.M280:
                case DeviceType.M241A:
                case DeviceType.M260:
                case DeviceType.M28X:
                    correctType = MeterType.Spartan;
                    break;

                case DeviceType.M250:
                case DeviceType.M250_2:
                case DeviceType.M250_3:
                    if (getDefault)
                    {
                        correctType = MeterType.M250;
                    }
                    else
                    {
                        var dfuMeterTypeDialogViewModel = new DfuMeterTypeDialogViewModel(Locator.Current.GetService<IDialogService>().DeviceContainer as Interface.IDeviceContainer);
                        // Result is set to true before the dialog is shown. Cancel and Close set
                        // it to false, while Okay keeps it true and first copies the checked
                        // choice (M250 or Mx21) into SelectedDfuMeterType. Any false result falls
                        // back to default(MeterType).
                        dfuMeterTypeDialogViewModel.Result = true;
                        await Locator.Current.GetService<IDialogService>().ShowCustomModalDialog(dfuMeterTypeDialogViewModel);

                        if (dfuMeterTypeDialogViewModel.Result == true)
                        {
                            correctType = dfuMeterTypeDialogViewModel.SelectedDfuMeterType;
                        }
                    }

                    break;

                case DeviceType.M130:
                    correctType = MeterType.M130;
                    break;

                case DeviceType.Mx130:
                    correctType = MeterType.Mx130;
                    break;
            }

            return correctType;
        }

        /// <summary>
        /// The reverse mapping. Spartan, Spartan3, Mx21, M280, M281 and MxX all become
        /// DeviceType.Spartan; for example, Mx21 gives Spartan. Any meter type that is not listed
        /// gives Unknown.
        /// </summary>
        private static DeviceType GetDeviceTypeFromMeterType(string fileName, MeterType meterType)
        {
            switch (meterType)
            {
                case MeterType.Spartan:
                case MeterType.Spartan3:
                case MeterType.Mx21:
                case MeterType.M280:
                case MeterType.M281:
                case MeterType.MxX:
                    return DeviceType.Spartan;
                case MeterType.M130:
                    return DeviceType.M130;
                case MeterType.M250:
                    return DeviceType.M250;
                case MeterType.Mx130:
                    return DeviceType.Mx130;
                default:
                    return DeviceType.Unknown;
            }
        }
        #endregion
    }

    #endregion
}
