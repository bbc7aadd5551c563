namespace BrireTo.SDK.MimeMex.Properties {
    public partial class Resources {
        
        public static string GIDS_removeProjectTooltip {
            get {
                return ResourceManager.GetString("GIDS_removeProjectTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_removeSelected {
            get {
                return ResourceManager.GetString("GIDS_removeSelected", resourceCulture);
            }
        }
        
        public static string GIDS_RemoveViewNeedsUsbConnection {
            get {
                return ResourceManager.GetString("GIDS_RemoveViewNeedsUsbConnection", resourceCulture);
            }
        }
        
        public static string GIDS_Rename {
            get {
                return ResourceManager.GetString("GIDS_Rename", resourceCulture);
            }
        }
        
        public static string GIDS_RENAME_PROPERTY_FILE {
            get {
                return ResourceManager.GetString("GIDS_RENAME_PROPERTY_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_renameMeter {
            get {
                return ResourceManager.GetString("GIDS_renameMeter", resourceCulture);
            }
        }
        
        public static string GIDS_renameMeterTooltip {
            get {
                return ResourceManager.GetString("GIDS_renameMeterTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_renameProject {
            get {
                return ResourceManager.GetString("GIDS_renameProject", resourceCulture);
            }
        }
        
        public static string GIDS_renameProjectTooltip {
            get {
                return ResourceManager.GetString("GIDS_renameProjectTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_RENDER_OPTIONS_TIP {
            get {
                return ResourceManager.GetString("GIDS_RENDER_OPTIONS_TIP", resourceCulture);
            }
        }
        
        public static string GIDS_report {
            get {
                return ResourceManager.GetString("GIDS_report", resourceCulture);
            }
        }
        
        public static string GIDS_required {
            get {
                return ResourceManager.GetString("GIDS_required", resourceCulture);
            }
        }
        
        public static string GIDS_Reset {
            get {
                return ResourceManager.GetString("GIDS_Reset", resourceCulture);
            }
        }
        
        public static string GIDS_RESET_METER {
            get {
                return ResourceManager.GetString("GIDS_RESET_METER", resourceCulture);
            }
        }
        
        public static string GIDS_resetSlm {
            get {
                return ResourceManager.GetString("GIDS_resetSlm", resourceCulture);
            }
        }
        
        public static string GIDS_RESOLVE_UNIQUE_METER_CONFILICT {
            get {
                return ResourceManager.GetString("GIDS_RESOLVE_UNIQUE_METER_CONFILICT", resourceCulture);
            }
        }
        
        public static string GIDS_ResourceFileLog {
            get {
                return ResourceManager.GetString("GIDS_ResourceFileLog", resourceCulture);
            }
        }
        
        public static string GIDS_RESTART {
            get {
                return ResourceManager.GetString("GIDS_RESTART", resourceCulture);
            }
        }
        
        public static string GIDS_RESTART_METER_NOW {
            get {
                return ResourceManager.GetString("GIDS_RESTART_METER_NOW", resourceCulture);
            }
        }
        
        public static string GIDS_RESTART_REQUIRED {
            get {
                return ResourceManager.GetString("GIDS_RESTART_REQUIRED", resourceCulture);
            }
        }
        
        public static string GIDS_RESTART_REQUIRED_BODY {
            get {
                return ResourceManager.GetString("GIDS_RESTART_REQUIRED_BODY", resourceCulture);
            }
        }
        
        public static string GIDS_restartingTheMeter {
            get {
                return ResourceManager.GetString("GIDS_restartingTheMeter", resourceCulture);
            }
        }
        
        public static string GIDS_RESTORE_SUCCESSFUL {
            get {
                return ResourceManager.GetString("GIDS_RESTORE_SUCCESSFUL", resourceCulture);
            }
        }
        
        public static string GIDS_restoreDefaults {
            get {
                return ResourceManager.GetString("GIDS_restoreDefaults", resourceCulture);
            }
        }
        
        public static string GIDS_result {
            get {
                return ResourceManager.GetString("GIDS_result", resourceCulture);
            }
        }
        
        public static string GIDS_results {
            get {
                return ResourceManager.GetString("GIDS_results", resourceCulture);
            }
        }
        
        public static string GIDS_resume {
            get {
                return ResourceManager.GetString("GIDS_resume", resourceCulture);
            }
        }
        
        public static string GIDS_RGTCLK_CHANGE_SCALE_VALUE {
            get {
                return ResourceManager.GetString("GIDS_RGTCLK_CHANGE_SCALE_VALUE", resourceCulture);
            }
        }
        
        public static string GIDS_rmsWeight {
            get {
                return ResourceManager.GetString("GIDS_rmsWeight", resourceCulture);
            }
        }
        
        public static string GIDS_rt60Detail {
            get {
                return ResourceManager.GetString("GIDS_rt60Detail", resourceCulture);
            }
        }
        
        public static string GIDS_rt60DetailTimeSeries {
            get {
                return ResourceManager.GetString("GIDS_rt60DetailTimeSeries", resourceCulture);
            }
        }
        
        public static string GIDS_rt60MeasurementGrade {
            get {
                return ResourceManager.GetString("GIDS_rt60MeasurementGrade", resourceCulture);
            }
        }
        
        public static string GIDS_Run {
            get {
                return ResourceManager.GetString("GIDS_Run", resourceCulture);
            }
        }
        
        public static string GIDS_RunB2 {
            get {
                return ResourceManager.GetString("GIDS_RunB2", resourceCulture);
            }
        }
        
        public static string GIDS_runDuration {
            get {
                return ResourceManager.GetString("GIDS_runDuration", resourceCulture);
            }
        }
        
        public static string GIDS_RunL1 {
            get {
                return ResourceManager.GetString("GIDS_RunL1", resourceCulture);
            }
        }
        
        public static string GIDS_RunL2 {
            get {
                return ResourceManager.GetString("GIDS_RunL2", resourceCulture);
            }
        }
        
        public static string GIDS_runModeManual {
            get {
                return ResourceManager.GetString("GIDS_runModeManual", resourceCulture);
            }
        }
        
        public static string GIDS_RunningLeq {
            get {
                return ResourceManager.GetString("GIDS_RunningLeq", resourceCulture);
            }
        }
        
        public static string GIDS_runningLeq_abbrev {
            get {
                return ResourceManager.GetString("GIDS_runningLeq_abbrev", resourceCulture);
            }
        }
        
        public static string GIDS_runStateIconTooltip {
            get {
                return ResourceManager.GetString("GIDS_runStateIconTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_RunT2 {
            get {
                return ResourceManager.GetString("GIDS_RunT2", resourceCulture);
            }
        }
        
        public static string GIDS_RunTH {
            get {
                return ResourceManager.GetString("GIDS_RunTH", resourceCulture);
            }
        }
        
        public static string GIDS_runTime {
            get {
                return ResourceManager.GetString("GIDS_runTime", resourceCulture);
            }
        }
        
        public static string GIDS_runtimeLessThan60s {
            get {
                return ResourceManager.GetString("GIDS_runtimeLessThan60s", resourceCulture);
            }
        }
        
        public static string GIDS_sameVersionFirmware {
            get {
                return ResourceManager.GetString("GIDS_sameVersionFirmware", resourceCulture);
            }
        }
        
        public static string GIDS_sample {
            get {
                return ResourceManager.GetString("GIDS_sample", resourceCulture);
            }
        }
        
        public static string GIDS_samplePeriod {
            get {
                return ResourceManager.GetString("GIDS_samplePeriod", resourceCulture);
            }
        }
        
        public static string GIDS_sampleRate {
            get {
                return ResourceManager.GetString("GIDS_sampleRate", resourceCulture);
            }
        }
        
        public static string GIDS_samples {
            get {
                return ResourceManager.GetString("GIDS_samples", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE {
            get {
                return ResourceManager.GetString("GIDS_SAVE", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_ALL {
            get {
                return ResourceManager.GetString("GIDS_SAVE_ALL", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_DATA_FILE {
            get {
                return ResourceManager.GetString("GIDS_SAVE_DATA_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_DATA_FILE_AS {
            get {
                return ResourceManager.GetString("GIDS_SAVE_DATA_FILE_AS", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_FILE {
            get {
                return ResourceManager.GetString("GIDS_SAVE_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_PDF {
            get {
                return ResourceManager.GetString("GIDS_SAVE_PDF", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_RESULTS {
            get {
                return ResourceManager.GetString("GIDS_SAVE_RESULTS", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_SPREADSHEET_CHANGES {
            get {
                return ResourceManager.GetString("GIDS_SAVE_SPREADSHEET_CHANGES", resourceCulture);
            }
        }
        
        public static string GIDS_SAVE_YOUR_DATA_FILE {
            get {
                return ResourceManager.GetString("GIDS_SAVE_YOUR_DATA_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_saveAudioFiles {
            get {
                return ResourceManager.GetString("GIDS_saveAudioFiles", resourceCulture);
            }
        }
        
        public static string GIDS_saveChangesToConnectionTable {
            get {
                return ResourceManager.GetString("GIDS_saveChangesToConnectionTable", resourceCulture);
            }
        }
        
        public static string GIDS_saveChangesToXlsxSpreadsheet {
            get {
                return ResourceManager.GetString("GIDS_saveChangesToXlsxSpreadsheet", resourceCulture);
            }
        }
        
        public static string GIDS_SaveEditBands {
            get {
                return ResourceManager.GetString("GIDS_SaveEditBands", resourceCulture);
            }
        }
        
        public static string GIDS_saveHvmFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_saveHvmFileMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_saveImageToFile {
            get {
                return ResourceManager.GetString("GIDS_saveImageToFile", resourceCulture);
            }
        }
        
        public static string GIDS_saveSlmFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_saveSlmFileMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_saveSpartanFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_saveSpartanFileMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_saveToFile {
            get {
                return ResourceManager.GetString("GIDS_saveToFile", resourceCulture);
            }
        }
        
        public static string GIDS_saveToNewFile {
            get {
                return ResourceManager.GetString("GIDS_saveToNewFile", resourceCulture);
            }
        }
        
        public static string GIDS_ScanPeriod {
            get {
                return ResourceManager.GetString("GIDS_ScanPeriod", resourceCulture);
            }
        }
        
        public static string GIDS_ScanPeriodToolTip {
            get {
                return ResourceManager.GetString("GIDS_ScanPeriodToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_Schedule {
            get {
                return ResourceManager.GetString("GIDS_Schedule", resourceCulture);
            }
        }
        
        public static string GIDS_screenGrabber {
            get {
                return ResourceManager.GetString("GIDS_screenGrabber", resourceCulture);
            }
        }
        
        public static string GIDS_ScreenGrabberCrashing {
            get {
                return ResourceManager.GetString("GIDS_ScreenGrabberCrashing", resourceCulture);
            }
        }
        
        public static string GIDS_SdCardError {
            get {
                return ResourceManager.GetString("GIDS_SdCardError", resourceCulture);
            }
        }
        
        public static string GIDS_SdCardIsMissing {
            get {
                return ResourceManager.GetString("GIDS_SdCardIsMissing", resourceCulture);
            }
        }
        
        public static string GIDS_SdCardNoFreeMemory {
            get {
                return ResourceManager.GetString("GIDS_SdCardNoFreeMemory", resourceCulture);
            }
        }
        
        public static string GIDS_search {
            get {
                return ResourceManager.GetString("GIDS_search", resourceCulture);
            }
        }
        
        public static string GIDS_searchColumnList {
            get {
                return ResourceManager.GetString("GIDS_searchColumnList", resourceCulture);
            }
        }
        
        public static string GIDS_second {
            get {
                return ResourceManager.GetString("GIDS_second", resourceCulture);
            }
        }
        
        public static string GIDS_SECONDS {
            get {
                return ResourceManager.GetString("GIDS_SECONDS", resourceCulture);
            }
        }
        
        public static string GIDS_SECURE {
            get {
                return ResourceManager.GetString("GIDS_SECURE", resourceCulture);
            }
        }
        
        public static string GIDS_secureLoginHeader {
            get {
                return ResourceManager.GetString("GIDS_secureLoginHeader", resourceCulture);
            }
        }
        
        public static string GIDS_SecurityIconTooltip {
            get {
                return ResourceManager.GetString("GIDS_SecurityIconTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_SecurityOptions {
            get {
                return ResourceManager.GetString("GIDS_SecurityOptions", resourceCulture);
            }
        }
        
        public static string GIDS_see {
            get {
                return ResourceManager.GetString("GIDS_see", resourceCulture);
            }
        }
        
        public static string GIDS_see831CReferenceManual {
            get {
                return ResourceManager.GetString("GIDS_see831CReferenceManual", resourceCulture);
            }
        }
        
        public static string GIDS_seeLogFileForDetails {
            get {
                return ResourceManager.GetString("GIDS_seeLogFileForDetails", resourceCulture);
            }
        }
        
        public static string GIDS_SELECT_ALL {
            get {
                return ResourceManager.GetString("GIDS_SELECT_ALL", resourceCulture);
            }
        }
        
        public static string GIDS_SELECT_COLOR_THEME {
            get {
                return ResourceManager.GetString("GIDS_SELECT_COLOR_THEME", resourceCulture);
            }
        }
        
        public static string GIDS_SELECT_DEVICE {
            get {
                return ResourceManager.GetString("GIDS_SELECT_DEVICE", resourceCulture);
            }
        }
        
        public static string GIDS_SELECT_PROPERTY_FILE {
            get {
                return ResourceManager.GetString("GIDS_SELECT_PROPERTY_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_selectAudioFileFolder {
            get {
                return ResourceManager.GetString("GIDS_selectAudioFileFolder", resourceCulture);
            }
        }
        
        public static string GIDS_SelectAuditDatabaseToImport {
            get {
                return ResourceManager.GetString("GIDS_SelectAuditDatabaseToImport", resourceCulture);
            }
        }
        
        public static string GIDS_SelectCorrectMeterType {
            get {
                return ResourceManager.GetString("GIDS_SelectCorrectMeterType", resourceCulture);
            }
        }
        
        public static string GIDS_SelectDfuMeterType {
            get {
                return ResourceManager.GetString("GIDS_SelectDfuMeterType", resourceCulture);
            }
        }
        
        public static string GIDS_SELECTED_FILE {
            get {
                return ResourceManager.GetString("GIDS_SELECTED_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_selectedAccelerometer {
            get {
                return ResourceManager.GetString("GIDS_selectedAccelerometer", resourceCulture);
            }
        }
        
        public static string GIDS_selectedFirmwareOlderThanCurrent {
            get {
                return ResourceManager.GetString("GIDS_selectedFirmwareOlderThanCurrent", resourceCulture);
            }
        }
        
        public static string GIDS_selectedFirmwareSameAsCurrent {
            get {
                return ResourceManager.GetString("GIDS_selectedFirmwareSameAsCurrent", resourceCulture);
            }
        }
        
        public static string GIDS_selectedMeterIsIncorrectModel {
            get {
                return ResourceManager.GetString("GIDS_selectedMeterIsIncorrectModel", resourceCulture);
            }
        }
        
        public static string GIDS_selectedMeters {
            get {
                return ResourceManager.GetString("GIDS_selectedMeters", resourceCulture);
            }
        }
        
        public static string GIDS_selectedMicrophone {
            get {
                return ResourceManager.GetString("GIDS_selectedMicrophone", resourceCulture);
            }
        }
        
        public static string GIDS_selectLocalModemPortNumber {
            get {
                return ResourceManager.GetString("GIDS_selectLocalModemPortNumber", resourceCulture);
            }
        }
        
        public static string GIDS_selectMeters {
            get {
                return ResourceManager.GetString("GIDS_selectMeters", resourceCulture);
            }
        }
        
        public static string GIDS_selectModemBaudRate {
            get {
                return ResourceManager.GetString("GIDS_selectModemBaudRate", resourceCulture);
            }
        }
        
        public static string GIDS_selectRemoteSitePhoneNumber {
            get {
                return ResourceManager.GetString("GIDS_selectRemoteSitePhoneNumber", resourceCulture);
            }
        }
        
        public static string GIDS_selectRs232BaudRate {
            get {
                return ResourceManager.GetString("GIDS_selectRs232BaudRate", resourceCulture);
            }
        }
        
        public static string GIDS_selectRs232DeviceType {
            get {
                return ResourceManager.GetString("GIDS_selectRs232DeviceType", resourceCulture);
            }
        }
        
        public static string GIDS_selectRs232SerialPort {
            get {
                return ResourceManager.GetString("GIDS_selectRs232SerialPort", resourceCulture);
            }
        }
        
        public static string GIDS_selectSettingsFileToPush {
            get {
                return ResourceManager.GetString("GIDS_selectSettingsFileToPush", resourceCulture);
            }
        }
        
        public static string GIDS_selfNoise {
            get {
                return ResourceManager.GetString("GIDS_selfNoise", resourceCulture);
            }
        }
        
        public static string GIDS_sendingMeasProps {
            get {
                return ResourceManager.GetString("GIDS_sendingMeasProps", resourceCulture);
            }
        }
        
        public static string GIDS_sendingSysProps {
            get {
                return ResourceManager.GetString("GIDS_sendingSysProps", resourceCulture);
            }
        }
        
        public static string GIDS_sendToRecycleBin {
            get {
                return ResourceManager.GetString("GIDS_sendToRecycleBin", resourceCulture);
            }
        }
        
        public static string GIDS_SendToRecycleBinToolTip {
            get {
                return ResourceManager.GetString("GIDS_SendToRecycleBinToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_sensitivity {
            get {
                return ResourceManager.GetString("GIDS_sensitivity", resourceCulture);
            }
        }
        
        public static string GIDS_sensitivityDelta {
            get {
                return ResourceManager.GetString("GIDS_sensitivityDelta", resourceCulture);
            }
        }
        
        public static string GIDS_SENT_COMMAND {
            get {
                return ResourceManager.GetString("GIDS_SENT_COMMAND", resourceCulture);
            }
        }
        
        public static string GIDS_SERIAL {
            get {
                return ResourceManager.GetString("GIDS_SERIAL", resourceCulture);
            }
        }
        
        public static string GIDS_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("GIDS_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        public static string GIDS_serialConnectionsWontAppearAtLeft {
            get {
                return ResourceManager.GetString("GIDS_serialConnectionsWontAppearAtLeft", resourceCulture);
            }
        }
        
        public static string GIDS_ServiceNeedsAdmin {
            get {
                return ResourceManager.GetString("GIDS_ServiceNeedsAdmin", resourceCulture);
            }
        }
        
        public static string GIDS_Services {
            get {
                return ResourceManager.GetString("GIDS_Services", resourceCulture);
            }
        }
        
        public static string GIDS_SESSION_LOG {
            get {
                return ResourceManager.GetString("GIDS_SESSION_LOG", resourceCulture);
            }
        }
        
        public static string GIDS_sessionLog {
            get {
                return ResourceManager.GetString("GIDS_sessionLog", resourceCulture);
            }
        }
        
        public static string GIDS_set {
            get {
                return ResourceManager.GetString("GIDS_set", resourceCulture);
            }
        }
        
        public static string GIDS_setCertifiedMicSensitivity {
            get {
                return ResourceManager.GetString("GIDS_setCertifiedMicSensitivity", resourceCulture);
            }
        }
        
        public static string GIDS_setInstrumentModeToSLM {
            get {
                return ResourceManager.GetString("GIDS_setInstrumentModeToSLM", resourceCulture);
            }
        }
        
        public static string GIDS_SettingResetToDefaultValue {
            get {
                return ResourceManager.GetString("GIDS_SettingResetToDefaultValue", resourceCulture);
            }
        }
        
        public static string GIDS_settings {
            get {
                return ResourceManager.GetString("GIDS_settings", resourceCulture);
            }
        }
        
        public static string GIDS_SETTINGS_CHANGED {
            get {
                return ResourceManager.GetString("GIDS_SETTINGS_CHANGED", resourceCulture);
            }
        }
        
        public static string GIDS_SettingsConflict {
            get {
                return ResourceManager.GetString("GIDS_SettingsConflict", resourceCulture);
            }
        }
        
        public static string GIDS_SettingsInPc {
            get {
                return ResourceManager.GetString("GIDS_SettingsInPc", resourceCulture);
            }
        }
        
        public static string GIDS_settingsNotPushed {
            get {
                return ResourceManager.GetString("GIDS_settingsNotPushed", resourceCulture);
            }
        }
        
        public static string GIDS_SettingsNotTransMeterTypes {
            get {
                return ResourceManager.GetString("GIDS_SettingsNotTransMeterTypes", resourceCulture);
            }
        }
        
        public static string GIDS_settingsPushedSuccessfully {
            get {
                return ResourceManager.GetString("GIDS_settingsPushedSuccessfully", resourceCulture);
            }
        }
        
        public static string GIDS_settingsPushStatus {
            get {
                return ResourceManager.GetString("GIDS_settingsPushStatus", resourceCulture);
            }
        }
        
        public static string GIDS_settingsPushWasCancelled {
            get {
                return ResourceManager.GetString("GIDS_settingsPushWasCancelled", resourceCulture);
            }
        }
        
        public static string GIDS_settingsSuccessfullyUpdated {
            get {
                return ResourceManager.GetString("GIDS_settingsSuccessfullyUpdated", resourceCulture);
            }
        }
        
        public static string GIDS_setToActive {
            get {
                return ResourceManager.GetString("GIDS_setToActive", resourceCulture);
            }
        }
        
        public static string GIDS_setup {
            get {
                return ResourceManager.GetString("GIDS_setup", resourceCulture);
            }
        }
        
        public static string GIDS_SETUP_MANAGER {
            get {
                return ResourceManager.GetString("GIDS_SETUP_MANAGER", resourceCulture);
            }
        }
        
        public static string GIDS_SETUP_MANAGER_TOOLTIP {
            get {
                return ResourceManager.GetString("GIDS_SETUP_MANAGER_TOOLTIP", resourceCulture);
            }
        }
        
        public static string GIDS_setupManagerTcpIpPort {
            get {
                return ResourceManager.GetString("GIDS_setupManagerTcpIpPort", resourceCulture);
            }
        }
        
        public static string GIDS_setupManagerTcpIpPortTooltip {
            get {
                return ResourceManager.GetString("GIDS_setupManagerTcpIpPortTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_setupManagerTooltip {
            get {
                return ResourceManager.GetString("GIDS_setupManagerTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_SETUPMGR_FILE_ALREADY_EXISTS {
            get {
                return ResourceManager.GetString("GIDS_SETUPMGR_FILE_ALREADY_EXISTS", resourceCulture);
            }
        }
        
        public static string GIDS_SETUPMGR_PROCEED {
            get {
                return ResourceManager.GetString("GIDS_SETUPMGR_PROCEED", resourceCulture);
            }
        }
        
        public static string GIDS_SETUPMGR_SWITCH {
            get {
                return ResourceManager.GetString("GIDS_SETUPMGR_SWITCH", resourceCulture);
            }
        }
        
        public static string GIDS_SETUPMGR_UNSAVED_CHANGES {
            get {
                return ResourceManager.GetString("GIDS_SETUPMGR_UNSAVED_CHANGES", resourceCulture);
            }
        }
        
        public static string GIDS_SETUPMGR_UNSAVED_WILL_BE_LOST {
            get {
                return ResourceManager.GetString("GIDS_SETUPMGR_UNSAVED_WILL_BE_LOST", resourceCulture);
            }
        }
        
        public static string GIDS_setValidMicCorrection {
            get {
                return ResourceManager.GetString("GIDS_setValidMicCorrection", resourceCulture);
            }
        }
        
        public static string GIDS_shiftTime {
            get {
                return ResourceManager.GetString("GIDS_shiftTime", resourceCulture);
            }
        }
        
        public static string GIDS_shouldNotChangeTcpIpValues {
            get {
                return ResourceManager.GetString("GIDS_shouldNotChangeTcpIpValues", resourceCulture);
            }
        }
        
        public static string GIDS_SHOW_ADV_FILE_NAMING_OPTION {
            get {
                return ResourceManager.GetString("GIDS_SHOW_ADV_FILE_NAMING_OPTION", resourceCulture);
            }
        }
        
        public static string GIDS_SHOW_ALL_FILE_TYPES {
            get {
                return ResourceManager.GetString("GIDS_SHOW_ALL_FILE_TYPES", resourceCulture);
            }
        }
        
        public static string GIDS_SHOW_LEGEND {
            get {
                return ResourceManager.GetString("GIDS_SHOW_LEGEND", resourceCulture);
            }
        }
        
        public static string GIDS_SHOW_LINEAR_Y_AXIS {
            get {
                return ResourceManager.GetString("GIDS_SHOW_LINEAR_Y_AXIS", resourceCulture);
            }
        }
        
        public static string GIDS_SHOW_LOG_Y_AXIS {
            get {
                return ResourceManager.GetString("GIDS_SHOW_LOG_Y_AXIS", resourceCulture);
            }
        }
        
        public static string GIDS_ShowAll {
            get {
                return ResourceManager.GetString("GIDS_ShowAll", resourceCulture);
            }
        }
    }
}
