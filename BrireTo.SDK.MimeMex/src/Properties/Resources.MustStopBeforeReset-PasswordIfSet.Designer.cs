namespace BrireTo.SDK.MimeMex.Properties {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Must stop before reset.
        /// </summary>
        public static string GIDS_MUST_STOP_BEFORE_RESET {
            get {
                return ResourceManager.GetString("GIDS_MUST_STOP_BEFORE_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This type of meter must stop before reboot. Do you wish to stop this meter and reboot?.
        /// </summary>
        public static string GIDS_MUST_STOP_REBOOT {
            get {
                return ResourceManager.GetString("GIDS_MUST_STOP_REBOOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must enter an unlock code for the meter in order to transfer measurement settings..
        /// </summary>
        public static string GIDS_mustEnterUnlockCode {
            get {
                return ResourceManager.GetString("GIDS_mustEnterUnlockCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must log in with a valid account to use this feature..
        /// </summary>
        public static string GIDS_mustLogInToUpgrade {
            get {
                return ResourceManager.GetString("GIDS_mustLogInToUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter must be stopped to execute this command..
        /// </summary>
        public static string GIDS_MUSTSTOP {
            get {
                return ResourceManager.GetString("GIDS_MUSTSTOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MUST STOP BEFORE RESET.
        /// </summary>
        public static string GIDS_MUSTSTOPLXT {
            get {
                return ResourceManager.GetString("GIDS_MUSTSTOPLXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading from server....
        /// </summary>
        public static string GIDS_NA_DOWLOADING {
            get {
                return ResourceManager.GetString("GIDS_NA_DOWLOADING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string GIDS_name {
            get {
                return ResourceManager.GetString("GIDS_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name is not set..
        /// </summary>
        public static string GIDS_NameHint {
            get {
                return ResourceManager.GetString("GIDS_NameHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Meter Name (up to 10 characters).
        /// </summary>
        public static string GIDS_nameInstruction {
            get {
                return ResourceManager.GetString("GIDS_nameInstruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name must be empty or have 10 characters or less..
        /// </summary>
        public static string GIDS_NameLessThan10NotActiveOrDefault {
            get {
                return ResourceManager.GetString("GIDS_NameLessThan10NotActiveOrDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Meter Name (optional)..
        /// </summary>
        public static string GIDS_nameOptional {
            get {
                return ResourceManager.GetString("GIDS_nameOptional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We need two or more intervals to graph. Only {0} are in the table..
        /// </summary>
        public static string GIDS_needTwoOrMore {
            get {
                return ResourceManager.GetString("GIDS_needTwoOrMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Negative.
        /// </summary>
        public static string GIDS_NegativeAdjustment {
            get {
                return ResourceManager.GetString("GIDS_NegativeAdjustment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NEVER.
        /// </summary>
        public static string GIDS_NEVER {
            get {
                return ResourceManager.GetString("GIDS_NEVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NewMeasurement.ld7.
        /// </summary>
        public static string GIDS_NEW_FILE_NAME {
            get {
                return ResourceManager.GetString("GIDS_NEW_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MQTT broker connections.
        /// </summary>
        public static string GIDS_newConnections {
            get {
                return ResourceManager.GetString("GIDS_newConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new version of Blaze has been released. Would you like to update now?.
        /// </summary>
        public static string GIDS_NewContentAvailable {
            get {
                return ResourceManager.GetString("GIDS_NewContentAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to new project.
        /// </summary>
        public static string GIDS_newProject {
            get {
                return ResourceManager.GetString("GIDS_newProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New security settings will be applied after an instrument reboot..
        /// </summary>
        public static string GIDS_NewSecuritySettingsAppliedAfterReboot {
            get {
                return ResourceManager.GetString("GIDS_NewSecuritySettingsAppliedAfterReboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Version is now available. Refer to the Transition Guide to check out new features in this version of Blaze..
        /// </summary>
        public static string GIDS_newVersionNewLook {
            get {
                return ResourceManager.GetString("GIDS_newVersionNewLook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NEXT CERTIFICATION DUE.
        /// </summary>
        public static string GIDS_NEXT_CERTIFICATION_DUE {
            get {
                return ResourceManager.GetString("GIDS_NEXT_CERTIFICATION_DUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Night Penalty.
        /// </summary>
        public static string GIDS_NightPenalty {
            get {
                return ResourceManager.GetString("GIDS_NightPenalty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Night Time.
        /// </summary>
        public static string GIDS_NightTime {
            get {
                return ResourceManager.GetString("GIDS_NightTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string GIDS_NO {
            get {
                return ResourceManager.GetString("GIDS_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Audiometers Due.
        /// </summary>
        public static string GIDS_No_Audiometers_Due {
            get {
                return ResourceManager.GetString("GIDS_No_Audiometers_Due", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NO LAST CERT DATE.
        /// </summary>
        public static string GIDS_NO_LAST_CERT_DATE {
            get {
                return ResourceManager.GetString("GIDS_NO_LAST_CERT_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No meters detected..
        /// </summary>
        public static string GIDS_NO_METER_DETECTED {
            get {
                return ResourceManager.GetString("GIDS_NO_METER_DETECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Overwriting the Default Set in the Property File..
        /// </summary>
        public static string GIDS_NO_OVERWRITE_DEFAULT_PROP {
            get {
                return ResourceManager.GetString("GIDS_NO_OVERWRITE_DEFAULT_PROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is a broadband measurement, so you can&apos;t plot a tone or maxplot like you can in narrowband..
        /// </summary>
        public static string GIDS_NO_TONE_MAX_PLOT_TONE_INFO {
            get {
                return ResourceManager.GetString("GIDS_NO_TONE_MAX_PLOT_TONE_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No bluetooth..
        /// </summary>
        public static string GIDS_NoBluetooth {
            get {
                return ResourceManager.GetString("GIDS_NoBluetooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No changes to connections table..
        /// </summary>
        public static string GIDS_noChangesToConnectionsTable {
            get {
                return ResourceManager.GetString("GIDS_noChangesToConnectionsTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data available..
        /// </summary>
        public static string GIDS_noDataAvailable {
            get {
                return ResourceManager.GetString("GIDS_noDataAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No data available for {0}.
        /// </summary>
        public static string GIDS_noDataAvailableFor {
            get {
                return ResourceManager.GetString("GIDS_noDataAvailableFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No duration is set..
        /// </summary>
        public static string GIDS_noDuration {
            get {
                return ResourceManager.GetString("GIDS_noDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOISE FLOOR.
        /// </summary>
        public static string GIDS_noiseFloor {
            get {
                return ResourceManager.GetString("GIDS_noiseFloor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Noise Level.
        /// </summary>
        public static string GIDS_noiseLevel {
            get {
                return ResourceManager.GetString("GIDS_noiseLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Noise Source.
        /// </summary>
        public static string GIDS_noiseSource {
            get {
                return ResourceManager.GetString("GIDS_noiseSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No marine mammal events were found in this data range. Would you like to run the analysis again with a longer prepost time, or perhaps a different m+/N value?.
        /// </summary>
        public static string GIDS_noMarineMammalsEventsWereFound {
            get {
                return ResourceManager.GetString("GIDS_noMarineMammalsEventsWereFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no meters connected or selected..
        /// </summary>
        public static string GIDS_noMetersConnectedSelected {
            get {
                return ResourceManager.GetString("GIDS_noMetersConnectedSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no connected meters that you have selected for Settings Push..
        /// </summary>
        public static string GIDS_noMetersSelectedForSettingsPush {
            get {
                return ResourceManager.GetString("GIDS_noMetersSelectedForSettingsPush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nominal Sensitivity.
        /// </summary>
        public static string GIDS_nominalSensitivity {
            get {
                return ResourceManager.GetString("GIDS_nominalSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Motion Warning Period.
        /// </summary>
        public static string GIDS_noMotionWarningPeriod {
            get {
                return ResourceManager.GetString("GIDS_noMotionWarningPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For meters feature Accelerometer Integration, this is the optional period of no movement after which a no motion storage event is recorded..
        /// </summary>
        public static string GIDS_noMotionWarningPeriodToolTip {
            get {
                return ResourceManager.GetString("GIDS_noMotionWarningPeriodToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string GIDS_none {
            get {
                return ResourceManager.GetString("GIDS_none", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No options installed..
        /// </summary>
        public static string GIDS_noOptionsInstalled {
            get {
                return ResourceManager.GetString("GIDS_noOptionsInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No records were merged..
        /// </summary>
        public static string GIDS_noRecordsMerged {
            get {
                return ResourceManager.GetString("GIDS_noRecordsMerged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No recovery after deletion.
        /// </summary>
        public static string GIDS_noRecoveryAfterDeletion {
            get {
                return ResourceManager.GetString("GIDS_noRecoveryAfterDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string GIDS_normal {
            get {
                return ResourceManager.GetString("GIDS_normal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Run Time.
        /// </summary>
        public static string GIDS_noRunTime {
            get {
                return ResourceManager.GetString("GIDS_noRunTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings not pushed..
        /// </summary>
        public static string GIDS_noSettingsPushed {
            get {
                return ResourceManager.GetString("GIDS_noSettingsPushed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Sync.
        /// </summary>
        public static string GIDS_noSync {
            get {
                return ResourceManager.GetString("GIDS_noSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If no band is selected, spectral settings are not applied..
        /// </summary>
        public static string GIDS_NotApplicable_Band {
            get {
                return ResourceManager.GetString("GIDS_NotApplicable_Band", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This option is not available in this file because the data was recorded by firmware versions prior to 3.00.0026..
        /// </summary>
        public static string GIDS_NotAvailableInThisFile_Firmware {
            get {
                return ResourceManager.GetString("GIDS_NotAvailableInThisFile_Firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        public static string GIDS_NOTE {
            get {
                return ResourceManager.GetString("GIDS_NOTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOTES.
        /// </summary>
        public static string GIDS_NOTES {
            get {
                return ResourceManager.GetString("GIDS_NOTES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No time history records to graph..
        /// </summary>
        public static string GIDS_NoTimeHistoryRecordsToGraph {
            get {
                return ResourceManager.GetString("GIDS_NoTimeHistoryRecordsToGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Primary is NOT present, broadband measurement data will store to the SD card (if present)..
        /// </summary>
        public static string GIDS_notPrimaryNotPresent {
            get {
                return ResourceManager.GetString("GIDS_notPrimaryNotPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If Primary is present, broadband measurement data will be stored to the Primary SD card..
        /// </summary>
        public static string GIDS_notPrimaryPresent {
            get {
                return ResourceManager.GetString("GIDS_notPrimaryPresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No FFT settings in settings file. FFT settings were not transferred..
        /// </summary>
        public static string GIDS_NoTransferFFTSettings {
            get {
                return ResourceManager.GetString("GIDS_NoTransferFFTSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No HVM settings in settings file. HVM settings were not transferred..
        /// </summary>
        public static string GIDS_NoTransferHVMSettings {
            get {
                return ResourceManager.GetString("GIDS_NoTransferHVMSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No RA settings in settings file. RA settings were not transferred..
        /// </summary>
        public static string GIDS_NoTransferRASettings {
            get {
                return ResourceManager.GetString("GIDS_NoTransferRASettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No SLM settings in settings file. SLM settings were not transferred..
        /// </summary>
        public static string GIDS_NoTransferSLMSettings {
            get {
                return ResourceManager.GetString("GIDS_NoTransferSLMSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Receiving Data.
        /// </summary>
        public static string GIDS_notReceivingData {
            get {
                return ResourceManager.GetString("GIDS_notReceivingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Set.
        /// </summary>
        public static string GIDS_notSet {
            get {
                return ResourceManager.GetString("GIDS_notSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This meter is not supported by this version of Blaze..
        /// </summary>
        public static string GIDS_NotSupportedMetersMessage {
            get {
                return ResourceManager.GetString("GIDS_NotSupportedMetersMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting {0}.{1} is not supported with Integration feature. Setting was not pushed to Meter..
        /// </summary>
        public static string GIDS_NotSupportedWithIntegration {
            get {
                return ResourceManager.GetString("GIDS_NotSupportedWithIntegration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Updates Available..
        /// </summary>
        public static string GIDS_NoUpdatesAvailable {
            get {
                return ResourceManager.GetString("GIDS_NoUpdatesAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use GMT Time.
        /// </summary>
        public static string GIDS_ntpTimeSync {
            get {
                return ResourceManager.GetString("GIDS_ntpTimeSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of TH records in table is less than the minimum..
        /// </summary>
        public static string GIDS_numberOfTHRecordsLessThanMinimum {
            get {
                return ResourceManager.GetString("GIDS_numberOfTHRecordsLessThanMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num FFT Overloads.
        /// </summary>
        public static string GIDS_numFftOverloads {
            get {
                return ResourceManager.GetString("GIDS_numFftOverloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num FFTs in Avg.
        /// </summary>
        public static string GIDS_numFftsInAvg {
            get {
                return ResourceManager.GetString("GIDS_numFftsInAvg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num OBA Overloads.
        /// </summary>
        public static string GIDS_numObaOverloads {
            get {
                return ResourceManager.GetString("GIDS_numObaOverloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num Overloads.
        /// </summary>
        public static string GIDS_numOverloads {
            get {
                return ResourceManager.GetString("GIDS_numOverloads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Bandwidth.
        /// </summary>
        public static string GIDS_obaBandwidth {
            get {
                return ResourceManager.GetString("GIDS_obaBandwidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Data.
        /// </summary>
        public static string GIDS_obaData {
            get {
                return ResourceManager.GetString("GIDS_obaData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Enable.
        /// </summary>
        public static string GIDS_OBAEnable {
            get {
                return ResourceManager.GetString("GIDS_OBAEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Freq Weighting.
        /// </summary>
        public static string GIDS_obaFrequencyWeighting {
            get {
                return ResourceManager.GetString("GIDS_obaFrequencyWeighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA FreqWeight.
        /// </summary>
        public static string GIDS_obaFreqWeight {
            get {
                return ResourceManager.GetString("GIDS_obaFreqWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA MaxSpectrum.
        /// </summary>
        public static string GIDS_obaMaxSpectrum {
            get {
                return ResourceManager.GetString("GIDS_obaMaxSpectrum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Min Max Detector.
        /// </summary>
        public static string GIDS_obaMinMaxDetector {
            get {
                return ResourceManager.GetString("GIDS_obaMinMaxDetector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Overload.
        /// </summary>
        public static string GIDS_obaOverload {
            get {
                return ResourceManager.GetString("GIDS_obaOverload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Overload Duration.
        /// </summary>
        public static string GIDS_obaOverloadDuration {
            get {
                return ResourceManager.GetString("GIDS_obaOverloadDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Range.
        /// </summary>
        public static string GIDS_obaRange {
            get {
                return ResourceManager.GetString("GIDS_obaRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OBA Summary.
        /// </summary>
        public static string GIDS_obaSummary {
            get {
                return ResourceManager.GetString("GIDS_obaSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It takes time for all files to be available for viewing in many cases..
        /// </summary>
        public static string GIDS_ObtainingFileListTakingTooLong {
            get {
                return ResourceManager.GetString("GIDS_ObtainingFileListTakingTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting File List....
        /// </summary>
        public static string GIDS_ObtainingFileListTitle {
            get {
                return ResourceManager.GetString("GIDS_ObtainingFileListTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Octave.
        /// </summary>
        public static string GIDS_Octave {
            get {
                return ResourceManager.GetString("GIDS_Octave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        public static string GIDS_off {
            get {
                return ResourceManager.GetString("GIDS_off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        public static string GIDS_Offset {
            get {
                return ResourceManager.GetString("GIDS_Offset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset in Sound Record Seconds.
        /// </summary>
        public static string GIDS_offsetInSoundRecordSeconds {
            get {
                return ResourceManager.GetString("GIDS_offsetInSoundRecordSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OKAY.
        /// </summary>
        public static string GIDS_OKAY {
            get {
                return ResourceManager.GetString("GIDS_OKAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        public static string GIDS_on {
            get {
                return ResourceManager.GetString("GIDS_on", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only the meters that are actively downloading or viewing will be shown in the top panel. Other meters will still be shown in the tree control..
        /// </summary>
        public static string GIDS_OnlyActiveMetersMode {
            get {
                return ResourceManager.GetString("GIDS_OnlyActiveMetersMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You may not select more than one upgrade file..
        /// </summary>
        public static string GIDS_onlyOneUpgrade {
            get {
                return ResourceManager.GetString("GIDS_onlyOneUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open All Ld7 Storage Records.
        /// </summary>
        public static string GIDS_OPEN_ALL_RECORDS {
            get {
                return ResourceManager.GetString("GIDS_OPEN_ALL_RECORDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Files After Download.
        /// </summary>
        public static string GIDS_OPEN_FILES_AFTER_DOWNLOAD {
            get {
                return ResourceManager.GetString("GIDS_OPEN_FILES_AFTER_DOWNLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Audiometer Calibration History Form.
        /// </summary>
        public static string GIDS_OpenAudCalMenuItem {
            get {
                return ResourceManager.GetString("GIDS_OpenAudCalMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the Audiometer Calibration Certification History.
        /// </summary>
        public static string GIDS_OpenAudCalTooltip {
            get {
                return ResourceManager.GetString("GIDS_OpenAudCalTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Calibration History.
        /// </summary>
        public static string GIDS_openCalHistoryMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openCalHistoryMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the Calibration History.
        /// </summary>
        public static string GIDS_openCalHistoryTooltip {
            get {
                return ResourceManager.GetString("GIDS_openCalHistoryTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Data File.
        /// </summary>
        public static string GIDS_openDataFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openDataFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open selected files now.
        /// </summary>
        public static string GIDS_OpenFileNow {
            get {
                return ResourceManager.GetString("GIDS_OpenFileNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Help Panel.
        /// </summary>
        public static string GIDS_openHelpPanel {
            get {
                return ResourceManager.GetString("GIDS_openHelpPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Hvm Files.
        /// </summary>
        public static string GIDS_openHvmFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openHvmFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open HVM data and artifact files..
        /// </summary>
        public static string GIDS_openHvmFileTooltip {
            get {
                return ResourceManager.GetString("GIDS_openHvmFileTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opening a file may take some time depending on size and content..
        /// </summary>
        public static string GIDS_OpeningAFileMayTakeTime {
            get {
                return ResourceManager.GetString("GIDS_OpeningAFileMayTakeTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Sound Ld7 Files.
        /// </summary>
        public static string GIDS_openLD7FileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openLD7FileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open LD7 files..
        /// </summary>
        public static string GIDS_openLD7FileTooltip {
            get {
                return ResourceManager.GetString("GIDS_openLD7FileTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open LDBIN Files.
        /// </summary>
        public static string GIDS_openLdbinFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openLdbinFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open LDBIN artifact files..
        /// </summary>
        public static string GIDS_openLdbinFileTooltip {
            get {
                return ResourceManager.GetString("GIDS_openLdbinFileTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Log Folder.
        /// </summary>
        public static string GIDS_OpenLogFolder {
            get {
                return ResourceManager.GetString("GIDS_OpenLogFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to setup manager.
        /// </summary>
        public static string GIDS_OpenSetupManager {
            get {
                return ResourceManager.GetString("GIDS_OpenSetupManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Setup Manager.
        /// </summary>
        public static string GIDS_openSetupManagerMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openSetupManagerMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the Setup Manager: Unlocked meters may contain Setup Files..
        /// </summary>
        public static string GIDS_openSetupManagerTooltip {
            get {
                return ResourceManager.GetString("GIDS_openSetupManagerTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open &quot;s&quot; Folder.
        /// </summary>
        public static string GIDS_openSFolder {
            get {
                return ResourceManager.GetString("GIDS_openSFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open {0}. This folder is used for attachments in the Reporter tables and conversion of files in Blaze Manager. It is also a good place to place your own data and setup files to send to or from meters..
        /// </summary>
        public static string GIDS_openSFolderTT {
            get {
                return ResourceManager.GetString("GIDS_openSFolderTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Standard File.
        /// </summary>
        public static string GIDS_openStandardDataFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openStandardDataFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transition Guide.
        /// </summary>
        public static string GIDS_openTransitionGuide {
            get {
                return ResourceManager.GetString("GIDS_openTransitionGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open XLSX Files.
        /// </summary>
        public static string GIDS_openXlsxFileMenuItem {
            get {
                return ResourceManager.GetString("GIDS_openXlsxFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open spreadsheet converted data files..
        /// </summary>
        public static string GIDS_openXlsxFileTooltip {
            get {
                return ResourceManager.GetString("GIDS_openXlsxFileTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operating Mode.
        /// </summary>
        public static string GIDS_operatingMode {
            get {
                return ResourceManager.GetString("GIDS_operatingMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional.
        /// </summary>
        public static string GIDS_Optional {
            get {
                return ResourceManager.GetString("GIDS_Optional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Warning Messages. Shows every possible warning dialog..
        /// </summary>
        public static string GIDS_optionClearNoShowDialogs {
            get {
                return ResourceManager.GetString("GIDS_optionClearNoShowDialogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some changes only apply after restarting a PC..
        /// </summary>
        public static string GIDS_OPTIONS_SETTINGS_NEED_PC_RESTART {
            get {
                return ResourceManager.GetString("GIDS_OPTIONS_SETTINGS_NEED_PC_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New changes take effect the next time application is started..
        /// </summary>
        public static string GIDS_OPTIONS_SETTINGS_NEED_RESTART {
            get {
                return ResourceManager.GetString("GIDS_OPTIONS_SETTINGS_NEED_RESTART", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock code failed verification. This permission may not be available for this user..
        /// </summary>
        public static string GIDS_OPTIONS_UPG_G4_FAIL {
            get {
                return ResourceManager.GetString("GIDS_OPTIONS_UPG_G4_FAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This permission is already loaded. No additional changes made..
        /// </summary>
        public static string GIDS_OPTIONS_UPG_G4_SAME {
            get {
                return ResourceManager.GetString("GIDS_OPTIONS_UPG_G4_SAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission has been loaded. Restart application or PC for permissions to take effect..
        /// </summary>
        public static string GIDS_OPTIONS_UPG_G4_SUCCESS {
            get {
                return ResourceManager.GetString("GIDS_OPTIONS_UPG_G4_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Windows Position and Size Memory..
        /// </summary>
        public static string GIDS_optionsClearPosNSize {
            get {
                return ResourceManager.GetString("GIDS_optionsClearPosNSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is intended for SDK users only..
        /// </summary>
        public static string GIDS_optionsIntendedForSdkUsersOnly {
            get {
                return ResourceManager.GetString("GIDS_optionsIntendedForSdkUsersOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Local Settings File and Custom Locations. This allows you to skip the location screen, or repair custom folder paths..
        /// </summary>
        public static string GIDS_optionsIntendedForSdkUsersOnly2 {
            get {
                return ResourceManager.GetString("GIDS_optionsIntendedForSdkUsersOnly2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number Mismatch.
        /// </summary>
        public static string GIDS_OptionsSerialMismatch {
            get {
                return ResourceManager.GetString("GIDS_OptionsSerialMismatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options Menu.
        /// </summary>
        public static string GIDS_optionsToolsMenuItem {
            get {
                return ResourceManager.GetString("GIDS_optionsToolsMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options Update Completed..
        /// </summary>
        public static string GIDS_optionsUpdateCompleted {
            get {
                return ResourceManager.GetString("GIDS_optionsUpdateCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS Scheduled.
        /// </summary>
        public static string GIDS_osScheduled {
            get {
                return ResourceManager.GetString("GIDS_osScheduled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string GIDS_Other {
            get {
                return ResourceManager.GetString("GIDS_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of Memory in Graphing..
        /// </summary>
        public static string GIDS_OutOfMemoryInGraphing {
            get {
                return ResourceManager.GetString("GIDS_OutOfMemoryInGraphing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Over.
        /// </summary>
        public static string GIDS_over {
            get {
                return ResourceManager.GetString("GIDS_over", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall.
        /// </summary>
        public static string GIDS_overall {
            get {
                return ResourceManager.GetString("GIDS_overall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Data.
        /// </summary>
        public static string GIDS_OVERALL_DATA {
            get {
                return ResourceManager.GetString("GIDS_OVERALL_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Broadband Data..
        /// </summary>
        public static string GIDS_overallBroadbandData {
            get {
                return ResourceManager.GetString("GIDS_overallBroadbandData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Full Spectra.
        /// </summary>
        public static string GIDS_overallFullSpectra {
            get {
                return ResourceManager.GetString("GIDS_overallFullSpectra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Measurement.
        /// </summary>
        public static string GIDS_overallMeasurement {
            get {
                return ResourceManager.GetString("GIDS_overallMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Settings.
        /// </summary>
        public static string GIDS_overallSettings {
            get {
                return ResourceManager.GetString("GIDS_overallSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overall Third Spectra.
        /// </summary>
        public static string GIDS_overallThirdSpectra {
            get {
                return ResourceManager.GetString("GIDS_overallThirdSpectra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overload.
        /// </summary>
        public static string GIDS_overload {
            get {
                return ResourceManager.GetString("GIDS_overload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overload Data.
        /// </summary>
        public static string GIDS_overloadData {
            get {
                return ResourceManager.GetString("GIDS_overloadData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overload Duration.
        /// </summary>
        public static string GIDS_overloadDuration {
            get {
                return ResourceManager.GetString("GIDS_overloadDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overloads Duration.
        /// </summary>
        public static string GIDS_overloadsDuration {
            get {
                return ResourceManager.GetString("GIDS_overloadsDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite.
        /// </summary>
        public static string GIDS_OVERWRITE {
            get {
                return ResourceManager.GetString("GIDS_OVERWRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite Default HVM Settings in Reporter.
        /// </summary>
        public static string GIDS_OVERWRITE_PROPERTY_FILE {
            get {
                return ResourceManager.GetString("GIDS_OVERWRITE_PROPERTY_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merge would overwrite current table entries..
        /// </summary>
        public static string GIDS_overwriteCurrentTableEntries {
            get {
                return ResourceManager.GetString("GIDS_overwriteCurrentTableEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A parse error occurred; the measurement may not have been stopped properly..
        /// </summary>
        public static string GIDS_parseErrorOccurred {
            get {
                return ResourceManager.GetString("GIDS_parseErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A parsing error breaks the seal..
        /// </summary>
        public static string GIDS_parseErrorsBreakSeal {
            get {
                return ResourceManager.GetString("GIDS_parseErrorsBreakSeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (WARNING: See Note)..
        /// </summary>
        public static string GIDS_parseErrorSeeNote {
            get {
                return ResourceManager.GetString("GIDS_parseErrorSeeNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Partial setting transfer failure..
        /// </summary>
        public static string GIDS_partialSettingsXferFailure {
            get {
                return ResourceManager.GetString("GIDS_partialSettingsXferFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passcode.
        /// </summary>
        public static string GIDS_passcode {
            get {
                return ResourceManager.GetString("GIDS_passcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string GIDS_Password {
            get {
                return ResourceManager.GetString("GIDS_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting Passcode is {0} characters. It must be between 2 and 17 characters..
        /// </summary>
        public static string GIDS_PASSWORD_831_INTET {
            get {
                return ResourceManager.GetString("GIDS_PASSWORD_831_INTET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password if Set.
        /// </summary>
        public static string GIDS_passwordIfSet {
            get {
                return ResourceManager.GetString("GIDS_passwordIfSet", resourceCulture);
            }
        }
    }
}
