namespace BrireTo.SDK.MimeMex.Properties {
    public partial class Resources {
        public static string GIDS_ManualsAndSupportHelpMenuItem {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ManualsAndSupportHelpMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_manualsHelpMenuItem {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_manualsHelpMenuItem", resourceCulture);
            }
        }
        
        public static string GIDS_manualStop {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_manualStop", resourceCulture);
            }
        }
        
        public static string GIDS_manufacturer {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_manufacturer", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalProtection {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalProtection", resourceCulture);
            }
        }
        
        public static string GIDS_Marinemammals {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Marinemammals", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsFeatureTooltip {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsFeatureTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsFirmwareTooOld {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsFirmwareTooOld", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsInvalidFile {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsInvalidFile", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsMustEnableSaveMeasSound {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsMustEnableSaveMeasSound", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsMustHaveELA {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsMustHaveELA", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsMustHaveELAOption {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsMustHaveELAOption", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsNotAvailable {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsNotAvailable", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsSetSnapshotTime {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsSetSnapshotTime", resourceCulture);
            }
        }
        
        public static string GIDS_marineMammalsSettings {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marineMammalsSettings", resourceCulture);
            }
        }
        
        public static string GIDS_marker {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_marker", resourceCulture);
            }
        }
        
        public static string GIDS_markers {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_markers", resourceCulture);
            }
        }
        
        public static string GIDS_max {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_max", resourceCulture);
            }
        }
        
        public static string GIDS_maxFullSpectra {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxFullSpectra", resourceCulture);
            }
        }
        
        public static string GIDS_maxHumidity {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxHumidity", resourceCulture);
            }
        }
        
        public static string GIDS_maximize {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maximize", resourceCulture);
            }
        }
        
        public static string GIDS_MAXIMIZE_METERMANAGER {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MAXIMIZE_METERMANAGER", resourceCulture);
            }
        }
        
        public static string GIDS_MAXIMIZE_SCREENGRABBER {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MAXIMIZE_SCREENGRABBER", resourceCulture);
            }
        }
        
        public static string GIDS_maximum {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maximum", resourceCulture);
            }
        }
        
        public static string GIDS_maxOnly {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxOnly", resourceCulture);
            }
        }
        
        public static string GIDS_maxTemp {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxTemp", resourceCulture);
            }
        }
        
        public static string GIDS_maxThirdSpectra {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxThirdSpectra", resourceCulture);
            }
        }
        
        public static string GIDS_maxValue {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_maxValue", resourceCulture);
            }
        }
        
        public static string GIDS_MAY_WAIT_FOR_OTHER_SPREADSHEETS {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MAY_WAIT_FOR_OTHER_SPREADSHEETS", resourceCulture);
            }
        }
        
        public static string GIDS_mayDropMetersOnProject {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mayDropMetersOnProject", resourceCulture);
            }
        }
        
        public static string GIDS_mean {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mean", resourceCulture);
            }
        }
        
        public static string GIDS_MeasHistEnable {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeasHistEnable", resourceCulture);
            }
        }
        
        public static string GIDS_MeasHistInterval {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeasHistInterval", resourceCulture);
            }
        }
        
        public static string GIDS_measPropsFailedToTransfer {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measPropsFailedToTransfer", resourceCulture);
            }
        }
        
        public static string GIDS_Measured {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Measured", resourceCulture);
            }
        }
        
        public static string GIDS_measurement {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurement", resourceCulture);
            }
        }
        
        public static string GIDS_MEASUREMENT_COUNTER {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MEASUREMENT_COUNTER", resourceCulture);
            }
        }
        
        public static string GIDS_MEASUREMENT_RANGE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MEASUREMENT_RANGE", resourceCulture);
            }
        }
        
        public static string GIDS_measurement_short {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurement_short", resourceCulture);
            }
        }
        
        public static string GIDS_measurementData {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementData", resourceCulture);
            }
        }
        
        public static string GIDS_measurementDataFiles {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementDataFiles", resourceCulture);
            }
        }
        
        public static string GIDS_measurementDescription {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementDescription", resourceCulture);
            }
        }
        
        public static string GIDS_measurementHistory {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementHistory", resourceCulture);
            }
        }
        
        public static string GIDS_measurementInterrupted {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementInterrupted", resourceCulture);
            }
        }
        
        public static string GIDS_measurementNotes {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementNotes", resourceCulture);
            }
        }
        
        public static string GIDS_measurementProperties {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementProperties", resourceCulture);
            }
        }
        
        public static string GIDS_measurementSettings {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementSettings", resourceCulture);
            }
        }
        
        public static string GIDS_measurementsMayBeMissing {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_measurementsMayBeMissing", resourceCulture);
            }
        }
        
        public static string GIDS_median {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_median", resourceCulture);
            }
        }
        
        public static string GIDS_Memory {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Memory", resourceCulture);
            }
        }
        
        public static string GIDS_MemoryDisconnect {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MemoryDisconnect", resourceCulture);
            }
        }
        
        public static string GIDS_mergedRecordsIntoNewRecords {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mergedRecordsIntoNewRecords", resourceCulture);
            }
        }
        
        public static string GIDS_MergeFiles {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MergeFiles", resourceCulture);
            }
        }
        
        public static string GIDS_mergeResult {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mergeResult", resourceCulture);
            }
        }
        
        public static string GIDS_MESSAGE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MESSAGE", resourceCulture);
            }
        }
        
        public static string GIDS_meter {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meter", resourceCulture);
            }
        }
        
        public static string GIDS_METER_ALREADY_CONNECTED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_ALREADY_CONNECTED", resourceCulture);
            }
        }
        
        public static string GIDS_METER_AUTHORIZATION_FAILURE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_AUTHORIZATION_FAILURE", resourceCulture);
            }
        }
        
        public static string GIDS_METER_AUTHORIZATION_SUCCESS {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_AUTHORIZATION_SUCCESS", resourceCulture);
            }
        }
        
        public static string GIDS_METER_DATA_STORED_IN_FOLDER {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_DATA_STORED_IN_FOLDER", resourceCulture);
            }
        }
        
        public static string GIDS_METER_ENTRY_CONFLICT_DETECTED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_ENTRY_CONFLICT_DETECTED", resourceCulture);
            }
        }
        
        public static string GIDS_METER_FW_UPDATE_FAILED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_FW_UPDATE_FAILED", resourceCulture);
            }
        }
        
        public static string GIDS_METER_NAME {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_NAME", resourceCulture);
            }
        }
        
        public static string GIDS_METER_STUCK_IN_BOOT {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_METER_STUCK_IN_BOOT", resourceCulture);
            }
        }
        
        public static string GIDS_MeterBusy {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterBusy", resourceCulture);
            }
        }
        
        public static string GIDS_MeterComm {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterComm", resourceCulture);
            }
        }
        
        public static string GIDS_meterConnectedCantUpgrade {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterConnectedCantUpgrade", resourceCulture);
            }
        }
        
        public static string GIDS_meterFwMustBeAtLeast450 {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterFwMustBeAtLeast450", resourceCulture);
            }
        }
        
        public static string GIDS_meterGeneralInformation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterGeneralInformation", resourceCulture);
            }
        }
        
        public static string GIDS_meterInRecoveryMode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterInRecoveryMode", resourceCulture);
            }
        }
        
        public static string GIDS_meterLocation {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterLocation", resourceCulture);
            }
        }
        
        public static string GIDS_meterManager {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterManager", resourceCulture);
            }
        }
        
        public static string GIDS_MeterMode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterMode", resourceCulture);
            }
        }
        
        public static string GIDS_MeterNameNotFound {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterNameNotFound", resourceCulture);
            }
        }
        
        public static string GIDS_MeterNotAuthenticated {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterNotAuthenticated", resourceCulture);
            }
        }
        
        public static string GIDS_meterOptionsUpdated {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterOptionsUpdated", resourceCulture);
            }
        }
        
        public static string GIDS_meterRebootingToAccessPointMode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterRebootingToAccessPointMode", resourceCulture);
            }
        }
        
        public static string GIDS_meters {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meters", resourceCulture);
            }
        }
        
        public static string GIDS_MeterScreenBlank {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterScreenBlank", resourceCulture);
            }
        }
        
        public static string GIDS_meterSensitivity {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterSensitivity", resourceCulture);
            }
        }
        
        public static string GIDS_metersSelectedWillHaveSettingsPushed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_metersSelectedWillHaveSettingsPushed", resourceCulture);
            }
        }
        
        public static string GIDS_MeterStateInvalidForCommand {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MeterStateInvalidForCommand", resourceCulture);
            }
        }
        
        public static string GIDS_meterStatusListExpanderTooltip {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterStatusListExpanderTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_meterUpdate {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterUpdate", resourceCulture);
            }
        }
        
        public static string GIDS_meterWillRebootShortly {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterWillRebootShortly", resourceCulture);
            }
        }
        
        public static string GIDS_meterWillRebootTwice {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_meterWillRebootTwice", resourceCulture);
            }
        }
        
        public static string GIDS_metrics {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_metrics", resourceCulture);
            }
        }
        
        public static string GIDS_metricsForHighlightedTone {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_metricsForHighlightedTone", resourceCulture);
            }
        }
        
        public static string GIDS_mhSpectralLn {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mhSpectralLn", resourceCulture);
            }
        }
        
        public static string GIDS_micModel {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_micModel", resourceCulture);
            }
        }
        
        public static string GIDS_micNoiseLevel {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_micNoiseLevel", resourceCulture);
            }
        }
        
        public static string GIDS_MicPositions {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MicPositions", resourceCulture);
            }
        }
        
        public static string GIDS_microphone {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_microphone", resourceCulture);
            }
        }
        
        public static string GIDS_microphoneCorrection {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_microphoneCorrection", resourceCulture);
            }
        }
        
        public static string GIDS_microphonePreamplifier {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_microphonePreamplifier", resourceCulture);
            }
        }
        
        public static string GIDS_micSerial {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_micSerial", resourceCulture);
            }
        }
        
        public static string GIDS_micSerialNumber {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_micSerialNumber", resourceCulture);
            }
        }
        
        public static string GIDS_min {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_min", resourceCulture);
            }
        }
        
        public static string GIDS_minAndMax {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minAndMax", resourceCulture);
            }
        }
        
        public static string GIDS_minFullSpectra {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minFullSpectra", resourceCulture);
            }
        }
        
        public static string GIDS_minHumidity {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minHumidity", resourceCulture);
            }
        }
        
        public static string GIDS_minimum {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minimum", resourceCulture);
            }
        }
        
        public static string GIDS_minMaxInTimeHistory {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minMaxInTimeHistory", resourceCulture);
            }
        }
        
        public static string GIDS_minMaxScaleValues {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minMaxScaleValues", resourceCulture);
            }
        }
        
        public static string GIDS_minOnly {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minOnly", resourceCulture);
            }
        }
        
        public static string GIDS_minTemp {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minTemp", resourceCulture);
            }
        }
        
        public static string GIDS_minThirdSpectra {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minThirdSpectra", resourceCulture);
            }
        }
        
        public static string GIDS_minute {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minute", resourceCulture);
            }
        }
        
        public static string GIDS_MINUTES {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MINUTES", resourceCulture);
            }
        }
        
        public static string GIDS_minValue {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minValue", resourceCulture);
            }
        }
        
        public static string GIDS_minWindSpeed {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_minWindSpeed", resourceCulture);
            }
        }
        
        public static string GIDS_miscellaneous {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_miscellaneous", resourceCulture);
            }
        }
        
        public static string GIDS_MISSING_OR_CORRUPT_AUDIO_FILE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MISSING_OR_CORRUPT_AUDIO_FILE", resourceCulture);
            }
        }
        
        public static string GIDS_MissingModeExtension {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MissingModeExtension", resourceCulture);
            }
        }
        
        public static string GIDS_missingReqsForValidPtbSeal {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_missingReqsForValidPtbSeal", resourceCulture);
            }
        }
        
        public static string GIDS_mm_eventHistory {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mm_eventHistory", resourceCulture);
            }
        }
        
        public static string GIDS_MobileDeviceGps {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MobileDeviceGps", resourceCulture);
            }
        }
        
        public static string GIDS_mode {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_mode", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_ALREADY_SET {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_ALREADY_SET", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_BUTTONS_TOOLTIP {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_BUTTONS_TOOLTIP", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_CHANGE_CMD_FAILED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_CHANGE_CMD_FAILED", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_CHANGE_NOT_FINALIZED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_CHANGE_NOT_FINALIZED", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_CHANGE_REQUIRES_STOP_STORE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_CHANGE_REQUIRES_STOP_STORE", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_CHANGE_RESET_FAILED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_CHANGE_RESET_FAILED", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_CHANGE_WARNING {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_CHANGE_WARNING", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_HAND_ARM {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_HAND_ARM", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_NOT_AVAILABLE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_VIBRATION {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_VIBRATION", resourceCulture);
            }
        }
        
        public static string GIDS_MODE_WHOLE_BODY {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODE_WHOLE_BODY", resourceCulture);
            }
        }
        
        public static string GIDS_MODEL {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MODEL", resourceCulture);
            }
        }
        
        public static string GIDS_modelIndex {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modelIndex", resourceCulture);
            }
        }
        
        public static string GIDS_ModelModifiedSummary {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModelModifiedSummary", resourceCulture);
            }
        }
        
        public static string GIDS_modelNumber {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modelNumber", resourceCulture);
            }
        }
        
        public static string GIDS_ModelSummary {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModelSummary", resourceCulture);
            }
        }
        
        public static string GIDS_modem {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modem", resourceCulture);
            }
        }
        
        public static string GIDS_modemApn {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modemApn", resourceCulture);
            }
        }
        
        public static string GIDS_ModemEnable {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModemEnable", resourceCulture);
            }
        }
        
        public static string GIDS_ModemHost {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModemHost", resourceCulture);
            }
        }
        
        public static string GIDS_ModemPeriod {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModemPeriod", resourceCulture);
            }
        }
        
        public static string GIDS_ModemPort {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModemPort", resourceCulture);
            }
        }
        
        public static string GIDS_modifiedOverallData {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modifiedOverallData", resourceCulture);
            }
        }
        
        public static string GIDS_modifiedResults {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modifiedResults", resourceCulture);
            }
        }
        
        public static string GIDS_modifiedStatistics {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modifiedStatistics", resourceCulture);
            }
        }
        
        public static string GIDS_ModifiedSummary {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModifiedSummary", resourceCulture);
            }
        }
        
        public static string GIDS_modifyConnection {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modifyConnection", resourceCulture);
            }
        }
        
        public static string GIDS_modifyConnectionTooltip {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_modifyConnectionTooltip", resourceCulture);
            }
        }
        
        public static string GIDS_ModifySettings {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ModifySettings", resourceCulture);
            }
        }
        
        public static string GIDS_Monitors {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Monitors", resourceCulture);
            }
        }
        
        public static string GIDS_Month {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Month", resourceCulture);
            }
        }
        
        public static string GIDS_Months {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_Months", resourceCulture);
            }
        }
        
        public static string GIDS_motion {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_motion", resourceCulture);
            }
        }
        
        public static string GIDS_motionPercentage {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_motionPercentage", resourceCulture);
            }
        }
        
        public static string GIDS_MoveMetersToProject {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MoveMetersToProject", resourceCulture);
            }
        }
        
        public static string GIDS_MoveMetersToUnasignedMeters {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MoveMetersToUnasignedMeters", resourceCulture);
            }
        }
        
        public static string GIDS_MULTIPLE_RECORDS_DOWNLOADED {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MULTIPLE_RECORDS_DOWNLOADED", resourceCulture);
            }
        }
        
        public static string GIDS_MultiSelectFirmwareUpdateYesNo {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MultiSelectFirmwareUpdateYesNo", resourceCulture);
            }
        }
        
        public static string GIDS_MUST_ENTER_HOST {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MUST_ENTER_HOST", resourceCulture);
            }
        }
        
        public static string GIDS_MUST_ENTER_VALID_PORT {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MUST_ENTER_VALID_PORT", resourceCulture);
            }
        }
        
        public static string GIDS_MUST_HAVE_ONE_TAB {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MUST_HAVE_ONE_TAB", resourceCulture);
            }
        }
        
        public static string GIDS_MUST_RESTART_TO_CHANGE_LANGUAGE {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MUST_RESTART_TO_CHANGE_LANGUAGE", resourceCulture);
            }
        }
        
        public static string GIDS_MUST_SELECT_VALID_FOLDER {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_MUST_SELECT_VALID_FOLDER", resourceCulture);
            }
        }
    }
}
