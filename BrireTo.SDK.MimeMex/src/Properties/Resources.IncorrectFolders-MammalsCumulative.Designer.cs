namespace BrireTo.SDK.MimeMex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string GIDS_incorrectFolders {
            get {
                return ResourceManager.GetString("GIDS_incorrectFolders", resourceCulture);
            }
        }
        
        public static string GIDS_INFO {
            get {
                return ResourceManager.GetString("GIDS_INFO", resourceCulture);
            }
        }
        
        public static string GIDS_infoIconTooltip {
            get {
                return ResourceManager.GetString("GIDS_infoIconTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_InfoLbl {
            get {
                return ResourceManager.GetString("GIDS_InfoLbl", resourceCulture);
            }
        }
        
        public static string GIDS_Initialization {
            get {
                return ResourceManager.GetString("GIDS_Initialization", resourceCulture);
            }
        }
        
        public static string GIDS_insertComment {
            get {
                return ResourceManager.GetString("GIDS_insertComment", resourceCulture);
            }
        }
        
        public static string GIDS_INSTALL_LICENSES {
            get {
                return ResourceManager.GetString("GIDS_INSTALL_LICENSES", resourceCulture);
            }
        }
        
        public static string GIDS_install377B02Microphone {
            get {
                return ResourceManager.GetString("GIDS_install377B02Microphone", resourceCulture);
            }
        }
        
        public static string GIDS_installApprovedPreamp {
            get {
                return ResourceManager.GetString("GIDS_installApprovedPreamp", resourceCulture);
            }
        }
        
        public static string GIDS_installedOptions {
            get {
                return ResourceManager.GetString("GIDS_installedOptions", resourceCulture);
            }
        }
        
        public static string GIDS_InstallingFirmware {
            get {
                return ResourceManager.GetString("GIDS_InstallingFirmware", resourceCulture);
            }
        }
        
        public static string GIDS_installPtbCertifiedFirmware {
            get {
                return ResourceManager.GetString("GIDS_installPtbCertifiedFirmware", resourceCulture);
            }
        }
        
        public static string GIDS_INSTRUMENT {
            get {
                return ResourceManager.GetString("GIDS_INSTRUMENT", resourceCulture);
            }
        }
        
        public static string GIDS_INSTRUMENT_MUST_BE_STOPPED {
            get {
                return ResourceManager.GetString("GIDS_INSTRUMENT_MUST_BE_STOPPED", resourceCulture);
            }
        }
        
        public static string GIDS_INSTRUMENT_MUST_BE_STOPPED_INTET {
            get {
                return ResourceManager.GetString("GIDS_INSTRUMENT_MUST_BE_STOPPED_INTET", resourceCulture);
            }
        }
        
        public static string GIDS_INSTRUMENT_TIME {
            get {
                return ResourceManager.GetString("GIDS_INSTRUMENT_TIME", resourceCulture);
            }
        }
        
        public static string GIDS_INSTRUMENT_TIME_ZONE {
            get {
                return ResourceManager.GetString("GIDS_INSTRUMENT_TIME_ZONE", resourceCulture);
            }
        }
        
        public static string GIDS_instrumentDateAndTime {
            get {
                return ResourceManager.GetString("GIDS_instrumentDateAndTime", resourceCulture);
            }
        }
        
        public static string GIDS_instrumentIdentification {
            get {
                return ResourceManager.GetString("GIDS_instrumentIdentification", resourceCulture);
            }
        }
        
        public static string GIDS_insuffRegressionData {
            get {
                return ResourceManager.GetString("GIDS_insuffRegressionData", resourceCulture);
            }
        }
        
        public static string GIDS_INT_ET_PasswordHint {
            get {
                return ResourceManager.GetString("GIDS_INT_ET_PasswordHint", resourceCulture);
            }
        }
        
        public static string GIDS_INT_ET_UPGRADE {
            get {
                return ResourceManager.GetString("GIDS_INT_ET_UPGRADE", resourceCulture);
            }
        }
        
        public static string GIDS_integrationMethod {
            get {
                return ResourceManager.GetString("GIDS_integrationMethod", resourceCulture);
            }
        }
        
        public static string GIDS_InterchangableMeter {
            get {
                return ResourceManager.GetString("GIDS_InterchangableMeter", resourceCulture);
            }
        }
        
        public static string GIDS_InterchangableMeterTip {
            get {
                return ResourceManager.GetString("GIDS_InterchangableMeterTip", resourceCulture);
            }
        }
        
        public static string GIDS_InterchangeableManagement {
            get {
                return ResourceManager.GetString("GIDS_InterchangeableManagement", resourceCulture);
            }
        }
        
        public static string GIDS_internal {
            get {
                return ResourceManager.GetString("GIDS_internal", resourceCulture);
            }
        }
        
        public static string GIDS_internalOther {
            get {
                return ResourceManager.GetString("GIDS_internalOther", resourceCulture);
            }
        }
        
        public static string GIDS_internalTemp {
            get {
                return ResourceManager.GetString("GIDS_internalTemp", resourceCulture);
            }
        }
        
        public static string GIDS_internalTemperature {
            get {
                return ResourceManager.GetString("GIDS_internalTemperature", resourceCulture);
            }
        }
        
        public static string GIDS_InterruptedMethod {
            get {
                return ResourceManager.GetString("GIDS_InterruptedMethod", resourceCulture);
            }
        }
        
        public static string GIDS_INTET_FIRMWARE_VERSION {
            get {
                return ResourceManager.GetString("GIDS_INTET_FIRMWARE_VERSION", resourceCulture);
            }
        }
        
        public static string GIDS_INTET_FW_NOT_SUPPORTED {
            get {
                return ResourceManager.GetString("GIDS_INTET_FW_NOT_SUPPORTED", resourceCulture);
            }
        }
        
        public static string GIDS_INTET_HLD_NO_ERROR_CODE {
            get {
                return ResourceManager.GetString("GIDS_INTET_HLD_NO_ERROR_CODE", resourceCulture);
            }
        }
        
        public static string GIDS_intEtUpdateYesNo {
            get {
                return ResourceManager.GetString("GIDS_intEtUpdateYesNo", resourceCulture);
            }
        }
        
        public static string GIDS_inTheFolder {
            get {
                return ResourceManager.GetString("GIDS_inTheFolder", resourceCulture);
            }
        }
        
        public static string GIDS_intTemp_abbrev {
            get {
                return ResourceManager.GetString("GIDS_intTemp_abbrev", resourceCulture);
            }
        }
        
        public static string GIDS_invalid {
            get {
                return ResourceManager.GetString("GIDS_invalid", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_ACTION {
            get {
                return ResourceManager.GetString("GIDS_INVALID_ACTION", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_FILENAME {
            get {
                return ResourceManager.GetString("GIDS_INVALID_FILENAME", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_IMPORT_FILE {
            get {
                return ResourceManager.GetString("GIDS_INVALID_IMPORT_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_IPADDRESS {
            get {
                return ResourceManager.GetString("GIDS_INVALID_IPADDRESS", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_NUMBER {
            get {
                return ResourceManager.GetString("GIDS_INVALID_NUMBER", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_PATH {
            get {
                return ResourceManager.GetString("GIDS_INVALID_PATH", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_PROPERTY_FILENAME {
            get {
                return ResourceManager.GetString("GIDS_INVALID_PROPERTY_FILENAME", resourceCulture);
            }
        }
        
        public static string GIDS_INVALID_STRING_IN_SETTINGS {
            get {
                return ResourceManager.GetString("GIDS_INVALID_STRING_IN_SETTINGS", resourceCulture);
            }
        }
        
        public static string GIDS_invalidCharacters {
            get {
                return ResourceManager.GetString("GIDS_invalidCharacters", resourceCulture);
            }
        }
        
        public static string GIDS_invalidCharactersHdr {
            get {
                return ResourceManager.GetString("GIDS_invalidCharactersHdr", resourceCulture);
            }
        }
        
        public static string GIDS_invalidDrop {
            get {
                return ResourceManager.GetString("GIDS_invalidDrop", resourceCulture);
            }
        }
        
        public static string GIDS_invalidEntry {
            get {
                return ResourceManager.GetString("GIDS_invalidEntry", resourceCulture);
            }
        }
        
        public static string GIDS_invalidFirmwareDowngrade {
            get {
                return ResourceManager.GetString("GIDS_invalidFirmwareDowngrade", resourceCulture);
            }
        }
        
        public static string GIDS_invalidIpAddressOrHost {
            get {
                return ResourceManager.GetString("GIDS_invalidIpAddressOrHost", resourceCulture);
            }
        }
        
        public static string GIDS_InvalidState {
            get {
                return ResourceManager.GetString("GIDS_InvalidState", resourceCulture);
            }
        }
        
        public static string GIDS_invalidValue {
            get {
                return ResourceManager.GetString("GIDS_invalidValue", resourceCulture);
            }
        }
        
        public static string GIDS_InvlaidFirmwareForSD2Flash {
            get {
                return ResourceManager.GetString("GIDS_InvlaidFirmwareForSD2Flash", resourceCulture);
            }
        }
        
        public static string GIDS_io {
            get {
                return ResourceManager.GetString("GIDS_io", resourceCulture);
            }
        }
        
        public static string GIDS_IPADDRESS {
            get {
                return ResourceManager.GetString("GIDS_IPADDRESS", resourceCulture);
            }
        }
        
        public static string GIDS_ipAddressOrHostName {
            get {
                return ResourceManager.GetString("GIDS_ipAddressOrHostName", resourceCulture);
            }
        }
        
        public static string GIDS_IPAndPort {
            get {
                return ResourceManager.GetString("GIDS_IPAndPort", resourceCulture);
            }
        }
        
        public static string GIDS_isReadOnlySelectNewLocation {
            get {
                return ResourceManager.GetString("GIDS_isReadOnlySelectNewLocation", resourceCulture);
            }
        }
        
        public static string GIDS_Issues {
            get {
                return ResourceManager.GetString("GIDS_Issues", resourceCulture);
            }
        }
        
        public static string GIDS_JOB_DESCRIPTION {
            get {
                return ResourceManager.GetString("GIDS_JOB_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string GIDS_JobMgr {
            get {
                return ResourceManager.GetString("GIDS_JobMgr", resourceCulture);
            }
        }
        
        public static string GIDS_JSON_DATA_ERROR {
            get {
                return ResourceManager.GetString("GIDS_JSON_DATA_ERROR", resourceCulture);
            }
        }
        
        public static string GIDS_keepMeter {
            get {
                return ResourceManager.GetString("GIDS_keepMeter", resourceCulture);
            }
        }
        
        public static string GIDS_KeepMeterClockInSync {
            get {
                return ResourceManager.GetString("GIDS_KeepMeterClockInSync", resourceCulture);
            }
        }
        
        public static string GIDS_KeepOldVersions {
            get {
                return ResourceManager.GetString("GIDS_KeepOldVersions", resourceCulture);
            }
        }
        
        public static string GIDS_key {
            get {
                return ResourceManager.GetString("GIDS_key", resourceCulture);
            }
        }
        
        public static string GIDS_kFactors {
            get {
                return ResourceManager.GetString("GIDS_kFactors", resourceCulture);
            }
        }
        
        public static string GIDS_Language {
            get {
                return ResourceManager.GetString("GIDS_Language", resourceCulture);
            }
        }
        
        public static string GIDS_languageToolsMenuItem {
            get {
                return ResourceManager.GetString("GIDS_languageToolsMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_LARGE_NUM_OF_FILES {
            get {
                return ResourceManager.GetString("GIDS_LARGE_NUM_OF_FILES", resourceCulture);
            }
        }
        
        public static string GIDS_LARGE_NUM_OF_RECORDS {
            get {
                return ResourceManager.GetString("GIDS_LARGE_NUM_OF_RECORDS", resourceCulture);
            }
        }
        
        public static string GIDS_LARGER {
            get {
                return ResourceManager.GetString("GIDS_LARGER", resourceCulture);
            }
        }
        
        public static string GIDS_last {
            get {
                return ResourceManager.GetString("GIDS_last", resourceCulture);
            }
        }
        
        public static string GIDS_LAST_CERTIFIED {
            get {
                return ResourceManager.GetString("GIDS_LAST_CERTIFIED", resourceCulture);
            }
        }
        
        public static string GIDS_lastCalibration {
            get {
                return ResourceManager.GetString("GIDS_lastCalibration", resourceCulture);
            }
        }
        
        public static string GIDS_LASTCONNECTED {
            get {
                return ResourceManager.GetString("GIDS_LASTCONNECTED", resourceCulture);
            }
        }
        
        public static string GIDS_lastSerialNumber {
            get {
                return ResourceManager.GetString("GIDS_lastSerialNumber", resourceCulture);
            }
        }
        
        public static string GIDS_latitude {
            get {
                return ResourceManager.GetString("GIDS_latitude", resourceCulture);
            }
        }
        
        public static string GIDS_ld7ImportFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_ld7ImportFileMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_ld7ImportFileMenuTooltip {
            get {
                return ResourceManager.GetString("GIDS_ld7ImportFileMenuTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_LDAtlasSettings {
            get {
                return ResourceManager.GetString("GIDS_LDAtlasSettings", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileHadParseError {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileHadParseError", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendConnectionName {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendConnectionName", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendConnectionNameToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendConnectionNameToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendDateTimeToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendDateTimeToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendDay {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendDay", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendFileName {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendFileName", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendFileNameToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendFileNameToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendHours {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendHours", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendInstMode {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendInstMode", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendInstModeToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendInstModeToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendIpAddress {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendIpAddress", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendIpAddressToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendIpAddressToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendMinutes {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendMinutes", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendMonth {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendMonth", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendSeconds {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendSeconds", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendSerialNumber {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendSerialNumber", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendSerialNumberToolTip {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendSerialNumberToolTip", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileLegendYear {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileLegendYear", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileName {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileName", resourceCulture);
            }
        }
        
        public static string GIDS_ldbinFileWasTruncated {
            get {
                return ResourceManager.GetString("GIDS_ldbinFileWasTruncated", resourceCulture);
            }
        }
        
        public static string GIDS_LEAVE_TAB_AND_STOP_AUDIO_STREAMING {
            get {
                return ResourceManager.GetString("GIDS_LEAVE_TAB_AND_STOP_AUDIO_STREAMING", resourceCulture);
            }
        }
        
        public static string GIDS_ledStatusLightEnable {
            get {
                return ResourceManager.GetString("GIDS_ledStatusLightEnable", resourceCulture);
            }
        }
        
        public static string GIDS_level {
            get {
                return ResourceManager.GetString("GIDS_level", resourceCulture);
            }
        }
        
        public static string GIDS_level_dB {
            get {
                return ResourceManager.GetString("GIDS_level_dB", resourceCulture);
            }
        }
        
        public static string GIDS_licenseException {
            get {
                return ResourceManager.GetString("GIDS_licenseException", resourceCulture);
            }
        }
        
        public static string GIDS_licenseManager {
            get {
                return ResourceManager.GetString("GIDS_licenseManager", resourceCulture);
            }
        }
        
        public static string GIDS_LIGHT_COLOR_SCHEME {
            get {
                return ResourceManager.GetString("GIDS_LIGHT_COLOR_SCHEME", resourceCulture);
            }
        }
        
        public static string GIDS_LIGHT_COLORTHEME_TOOLTIP {
            get {
                return ResourceManager.GetString("GIDS_LIGHT_COLORTHEME_TOOLTIP", resourceCulture);
            }
        }
        
        public static string GIDS_linear {
            get {
                return ResourceManager.GetString("GIDS_linear", resourceCulture);
            }
        }
        
        public static string GIDS_lines {
            get {
                return ResourceManager.GetString("GIDS_lines", resourceCulture);
            }
        }
        
        public static string GIDS_linesFreqSpanInvalid {
            get {
                return ResourceManager.GetString("GIDS_linesFreqSpanInvalid", resourceCulture);
            }
        }
        
        public static string GIDS_listOfTabs {
            get {
                return ResourceManager.GetString("GIDS_listOfTabs", resourceCulture);
            }
        }
        
        public static string GIDS_live {
            get {
                return ResourceManager.GetString("GIDS_live", resourceCulture);
            }
        }
        
        public static string GIDS_Live_View {
            get {
                return ResourceManager.GetString("GIDS_Live_View", resourceCulture);
            }
        }
        
        public static string GIDS_LnEnable {
            get {
                return ResourceManager.GetString("GIDS_LnEnable", resourceCulture);
            }
        }
        
        public static string GIDS_LnFreqWeight {
            get {
                return ResourceManager.GetString("GIDS_LnFreqWeight", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc1 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc1", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc2 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc2", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc3 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc3", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc4 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc4", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc5 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc5", resourceCulture);
            }
        }
        
        public static string GIDS_LnPerc6 {
            get {
                return ResourceManager.GetString("GIDS_LnPerc6", resourceCulture);
            }
        }
        
        public static string GIDS_LnPercentiles {
            get {
                return ResourceManager.GetString("GIDS_LnPercentiles", resourceCulture);
            }
        }
        
        public static string GIDS_LnSettings {
            get {
                return ResourceManager.GetString("GIDS_LnSettings", resourceCulture);
            }
        }
        
        public static string GIDS_LnTimeWeight {
            get {
                return ResourceManager.GetString("GIDS_LnTimeWeight", resourceCulture);
            }
        }
        
        public static string GIDS_LOADING_SPREADSHEET {
            get {
                return ResourceManager.GetString("GIDS_LOADING_SPREADSHEET", resourceCulture);
            }
        }
        
        public static string GIDS_local {
            get {
                return ResourceManager.GetString("GIDS_local", resourceCulture);
            }
        }
        
        public static string GIDS_LocalCommunication {
            get {
                return ResourceManager.GetString("GIDS_LocalCommunication", resourceCulture);
            }
        }
        
        public static string GIDS_LOCATION {
            get {
                return ResourceManager.GetString("GIDS_LOCATION", resourceCulture);
            }
        }
        
        public static string GIDS_LocationDisabled {
            get {
                return ResourceManager.GetString("GIDS_LocationDisabled", resourceCulture);
            }
        }
        
        public static string GIDS_locationLdbinAudioRecords {
            get {
                return ResourceManager.GetString("GIDS_locationLdbinAudioRecords", resourceCulture);
            }
        }
        
        public static string GIDS_locationOutputAudioRecords {
            get {
                return ResourceManager.GetString("GIDS_locationOutputAudioRecords", resourceCulture);
            }
        }
        
        public static string GIDS_LocationRequiredBLE {
            get {
                return ResourceManager.GetString("GIDS_LocationRequiredBLE", resourceCulture);
            }
        }
        
        public static string GIDS_LOCK_MODE {
            get {
                return ResourceManager.GetString("GIDS_LOCK_MODE", resourceCulture);
            }
        }
        
        public static string GIDS_LOCK_SETTINGS_FAILED_TO_WRITE {
            get {
                return ResourceManager.GetString("GIDS_LOCK_SETTINGS_FAILED_TO_WRITE", resourceCulture);
            }
        }
        
        public static string GIDS_LOCK_UNLOCK_METER {
            get {
                return ResourceManager.GetString("GIDS_LOCK_UNLOCK_METER", resourceCulture);
            }
        }
        
        public static string GIDS_LOCKED_AUTO {
            get {
                return ResourceManager.GetString("GIDS_LOCKED_AUTO", resourceCulture);
            }
        }
        
        public static string GIDS_LOCKED_FULLY {
            get {
                return ResourceManager.GetString("GIDS_LOCKED_FULLY", resourceCulture);
            }
        }
        
        public static string GIDS_LOCKED_MANUAL {
            get {
                return ResourceManager.GetString("GIDS_LOCKED_MANUAL", resourceCulture);
            }
        }
        
        public static string GIDS_LOCKED_UNLOCKED {
            get {
                return ResourceManager.GetString("GIDS_LOCKED_UNLOCKED", resourceCulture);
            }
        }
        
        public static string GIDS_lockMode {
            get {
                return ResourceManager.GetString("GIDS_lockMode", resourceCulture);
            }
        }
        
        public static string GIDS_lockUnlockMeter {
            get {
                return ResourceManager.GetString("GIDS_lockUnlockMeter", resourceCulture);
            }
        }
        
        public static string GIDS_log {
            get {
                return ResourceManager.GetString("GIDS_log", resourceCulture);
            }
        }
        
        public static string GIDS_LogChannels {
            get {
                return ResourceManager.GetString("GIDS_LogChannels", resourceCulture);
            }
        }
        
        public static string GIDS_Logging {
            get {
                return ResourceManager.GetString("GIDS_Logging", resourceCulture);
            }
        }
        
        public static string GIDS_LoggingRetentionMonths {
            get {
                return ResourceManager.GetString("GIDS_LoggingRetentionMonths", resourceCulture);
            }
        }
        
        public static string GIDS_logIn {
            get {
                return ResourceManager.GetString("GIDS_logIn", resourceCulture);
            }
        }
        
        public static string GIDS_loginSuccessful {
            get {
                return ResourceManager.GetString("GIDS_loginSuccessful", resourceCulture);
            }
        }
        
        public static string GIDS_longitude {
            get {
                return ResourceManager.GetString("GIDS_longitude", resourceCulture);
            }
        }
        
        public static string GIDS_LOST_CONNECTION {
            get {
                return ResourceManager.GetString("GIDS_LOST_CONNECTION", resourceCulture);
            }
        }
        
        public static string GIDS_low {
            get {
                return ResourceManager.GetString("GIDS_low", resourceCulture);
            }
        }
        
        public static string GIDS_LxT_OPTIONS {
            get {
                return ResourceManager.GetString("GIDS_LxT_OPTIONS", resourceCulture);
            }
        }
        
        public static string GIDS_LXT_SE_OPTIONS {
            get {
                return ResourceManager.GetString("GIDS_LXT_SE_OPTIONS", resourceCulture);
            }
        }
        
        public static string GIDS_LXTUIOPEN {
            get {
                return ResourceManager.GetString("GIDS_LXTUIOPEN", resourceCulture);
            }
        }
        
        public static string GIDS_magnitude {
            get {
                return ResourceManager.GetString("GIDS_magnitude", resourceCulture);
            }
        }
        
        public static string GIDS_maintenance {
            get {
                return ResourceManager.GetString("GIDS_maintenance", resourceCulture);
            }
        }
        
        public static string GIDS_makeSureG4CanConnectToMeter {
            get {
                return ResourceManager.GetString("GIDS_makeSureG4CanConnectToMeter", resourceCulture);
            }
        }
        
        public static string GIDS_mammalsCumulative {
            get {
                return ResourceManager.GetString("GIDS_mammalsCumulative", resourceCulture);
            }
        }
    }
}
