/*
 * Defines string constants used as message keys; nothing in this class sends or handles them. Most
 * values repeat the constant name, either as a literal or through nameof, but a few differ, so
 * both sides have to refer to the constant rather than retype the name. Because each value is
 * const, it is copied at compile time into every assembly that uses it, so changing one means
 * rebuilding those callers.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public static class Messages{
        /// <summary>
        /// The keys are plain strings, so two keys collide only when their text matches; every
        /// value in this class is distinct.
        /// </summary>
        public const string ShowAddNewMeterDlg = "ShowAddNewMeterDlg";
        public const string SelectHeaderText = "SelectHeaderText";
        public const string EndHeaderTextEdit = "EndHeaderTextEdit";
        public const string SetStatusInterval = "SetStatusInterval";
        public const string SetScanPeriod = "SetScanPeriod";
        public const string RemoveProject = "RemoveProject";
        public const string DiscoverMeters = "DiscoverMeters";
        public const string VerticalScrollChanged = "VerticalScrollChanged";
        public const string ShowMeterInOrgG4 = "ShowMeterInOrgG4";
        public const string UpdateMeterInOrgG4 = "UpdateMeterInOrgG4";
        public const string ConnectionReplaced = "ConnectionReplaced";
        public const string CloseMeterInDevicePanel = "CloseMeterInDevicePanel";
        public const string SwitchDisplayedMeter = "SwitchDisplayedMeter";
        public const string UpgradeFirmware = "UpgradeFirmware";
        public const string UploadOptions = "UploadOptions";
        public const string UpgradeIntEt = "UpgradeIntEt";
        public const string JsonClientFailedToConnect = "JsonClientFailedToConnect";
        public const string FileTooLargeToOpen = "FileTooLargeToOpen";
        public const string ShowMsgBox = "ShowMsgBox";
        public const string RangeSelectionChanged = "RangeSelectionChanged";
        public const string SendEmailWithAttachment = "SendEmailWithAttachment";
        public const string AudCalAutoSync = "AudCalAutoSync";
        public const string AudCalSyncComplete = "AudCalSyncComplete";
        public const string ResetViews = "ResetViews";
        public const string ShowHelpManager = "ShowHelpManager";
        public const string SpreadsheetLoaded = "SpreadsheetLoaded";
        public const string CloseMeterTab = "CloseMeterTab";
        public const string CloseMeterTabQuietly = "CloseMeterTabQuietly";
        public const string CloseMeterNeedAuth = "CloseMeterNeedAuth";
        public const string CloseActiveTabQuietly = "CloseActiveTabQuietly";
        /// <summary>
        /// The value here is the text Add Calibration, with a space, not the constant name
        /// AddCalibrations.
        /// </summary>
        public const string AddCalibrations = "Add Calibration";
        /// <summary>
        /// The value is CloseActiveTabeWithDlg, not the constant name, so a match works only
        /// through the constant.
        /// </summary>
        public const string CloseActiveTabWithDlg = "CloseActiveTabeWithDlg";
        /// <summary>
        /// The value is CloseCancelConnectionDlg, which is shorter than the constant name.
        /// </summary>
        public const string CloseOrCancelConnectionDlg = "CloseCancelConnectionDlg";
        public const string CancelConnectionAttempt = "CancelConnectionAttempt";
        public const string SetupManagerUpdateMeterSelection = "SetupManagerUpdateMeterSelection";
        public const string CallDeleteFilesDialog = "CallDeleteFilesDialog";
        public const string HldConnectionFailure = "HldConnectionFailure";
        /// <summary>
        /// The value is just DfuDevice, while FoundDfuDevice below is a separate key with a longer
        /// value.
        /// </summary>
        public const string DfuDeviceDiscovered = "DfuDevice";
        public const string LeaveDfuMode = "LeaveDfuMode";
        public const string FoundDfuDevice = "FoundDfuDevice";
        public const string FoundMeterInBootLoader = "FoundMeterInBootLoader";
        public const string CloseDataFiles = "CloseDataFiles";
        public const string OpenDataFileSuccess = "OpenDataFileSuccess";
        public const string TranslateMeterFile = "TranslateMeterFile";
        public const string FileDownloadProgress = "FileDownloadProgress";
        public const string FileListRefresh = "FileListRefresh";
        public const string ShowSetupManagerButton = "ShowSetupManagerButton";
        public const string HighlightMeterInDevicePanel = "HighlightMeterInDevicePanel";
        public const string PushSettingsToAll = "PushSettingsToAll";
        public const string BleDongleDiscovered = "BleDongleDiscovered";
        public const string Sleep = "Sleep";
        public const string Resume = "Resume";
        public const string LoginBeforeUpgrade = "LoginBeforeUpgrade";
        public const string FinishLogin = "FinishLogin";
        public const string CloseBrowsers = "CloseBrowsers";
        public const string ShowMultiSelectColumn = "ShowMultiSelectColumn";
        public const string HideMultiSelectColumn = "HideMultiSelectColumn";
        public const string ResetMultiSelectColumn = "ResetMultiSelectColumn";
        /// <summary>
        /// From here on most values use nameof, which keeps the value equal to the constant name
        /// when the constant is renamed.
        /// </summary>
        public const string RestoreMultiSelectDefaults = nameof(RestoreMultiSelectDefaults);
        public const string MultiSelectFirmwareFileChange= nameof(MultiSelectFirmwareFileChange);
        public const string MultiSelectFirmwareUpdate = nameof(MultiSelectFirmwareUpdate);
        /// <summary>
        /// This one is a literal, so renaming the constant would leave its value unchanged.
        /// </summary>
        public const string OpenContainingFolder = "OpenContainingFolder";
        public const string Downloading = nameof(Downloading);
        public const string GetPcMeterTimeDelta = nameof(GetPcMeterTimeDelta);
        public const string UpdateOpsButtons = nameof(UpdateOpsButtons);
        public const string UpdateScreengrabber = nameof(UpdateScreengrabber);
        public const string SwitchingToMeterTab = nameof(SwitchingToMeterTab);
        public const string Begin831ACalibration = nameof(Begin831ACalibration);
        public const string UpdateConfigManagerFiles = nameof(UpdateConfigManagerFiles);
        public const string CalHistoryListUpdated = nameof(CalHistoryListUpdated);
        public const string CloseUpgradeDialog = nameof(CloseUpgradeDialog);
        public const string AuditImportComplete = nameof(AuditImportComplete);
        public const string MeterTabViewIsVisible = nameof(MeterTabViewIsVisible);
        public const string G4OptionXlsxCheckboxChanged = nameof(G4OptionXlsxCheckboxChanged);
        public const string PathInSettingsInvalid = nameof(PathInSettingsInvalid);
        public const string SendCommentToGraph = nameof(SendCommentToGraph);
        public const string GoToMaintenanceCalibrateTab = nameof(GoToMaintenanceCalibrateTab);
        /// <summary>
        /// This is the last key; any key added after it needs a value distinct from all those
        /// above, or two keys would become indistinguishable.
        /// </summary>
        public const string ShowMarineMammalsDialog = nameof(ShowMarineMammalsDialog);
    }
}
