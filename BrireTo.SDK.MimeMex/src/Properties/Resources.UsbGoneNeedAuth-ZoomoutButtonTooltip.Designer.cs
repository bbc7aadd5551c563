namespace BrireTo.SDK.MimeMex.Properties {
    using System;
    
    
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to The USB drive is now gone, reload the drive manually from &apos;My Computer&apos; to continue accessing the data.
        /// </summary>
        public static string GIDS_USB_GONE_NEED_AUTH {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USB_GONE_NEED_AUTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage.
        /// </summary>
        public static string GIDS_USB_VOLTAGE {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USB_VOLTAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import File From USB Drive.
        /// </summary>
        public static string GIDS_usbDriveImportFileMenuItem {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_usbDriveImportFileMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click here to import a file from a USB Flash Drive (thumb drive).  
        ///
        ///The file should have been exported to the USB Drive from LD-View using &quot;File | Export | Export To USB Flash Drive&quot;.
        /// </summary>
        public static string GIDS_usbDriveImportFileMenuTooltip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_usbDriveImportFileMenuTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USB Drive Fault.
        /// </summary>
        public static string GIDS_usbFault {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_usbFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The USB Drive is not ready, or is missing from the system, please reinsert it and try again.
        /// </summary>
        public static string GIDS_UsbNotReady {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UsbNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use command line names for XLSX.
        /// </summary>
        public static string GIDS_USE_CMDLINE_NAMES {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USE_CMDLINE_NAMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncheck this to use the user interface for you XLSX file names.  Otherwise the file names will be created automatically with the correct date as well as the adjective and noun given by you when you started this process.
        /// </summary>
        public static string GIDS_USE_CMDLINE_NAMES_TIP {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USE_CMDLINE_NAMES_TIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Default File Name.
        /// </summary>
        public static string GIDS_useCmdLineDefaultFileName {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_useCmdLineDefaultFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uncheck this if you want to specify the file name rather than using the default.
        /// </summary>
        public static string GIDS_useCmdLineDefaultFileNameTooltip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_useCmdLineDefaultFileNameTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Default Port.
        /// </summary>
        public static string GIDS_UseDefaultPort {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseDefaultPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this to use the default port, i.e. do not allow users to use a custom port for connecting.  If this is disabled, value specified for &lt;UseDeviceSetting&gt; is automatically turned off.  
        ///
        ///This value is by default checked.
        /// </summary>
        public static string GIDS_UseDefaultPortToolTip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseDefaultPortToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Setting From Device.
        /// </summary>
        public static string GIDS_UseDeviceSetting {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseDeviceSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string GIDS_USER {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Experience.
        /// </summary>
        public static string GIDS_USER_EXPERIENCE {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_USER_EXPERIENCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User-defined Name Weighted Level.
        /// </summary>
        public static string GIDS_userDefinedName {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_userDefinedName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string GIDS_userEmail {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_userEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User&apos;s email address being sent as.
        /// </summary>
        public static string GIDS_userEmailToSendFrom {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_userEmailToSendFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is where the email is shown the email account will be sent from.
        /// </summary>
        public static string GIDS_userEmailToSendFromToolTip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_userEmailToSendFromToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string GIDS_UserFieldLabel {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UserFieldLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is the field/label that is written in the user field in the RAM of the device.  If this is left blank then that field is not editable and it is also not displayed by the program.
        /// </summary>
        public static string GIDS_UserFieldToolTip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UserFieldToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UserGuide.html.
        /// </summary>
        public static string GIDS_userGuide {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_userGuide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Secure Communication Where Available.
        /// </summary>
        public static string GIDS_UseSecureComm {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseSecureComm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this to use secure communication for supported commands and functionality. If this is not selected, unsecure communication will be used.
        /// </summary>
        public static string GIDS_UseSecureCommToolTip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseSecureCommToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Secure Connection.
        /// </summary>
        public static string GIDS_UseSecureConnection {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseSecureConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this to use an SSH/SCP secure connection to the device.  If this is not selected, a standard unsecure connection will be used.  
        ///
        ///This value is by default checked.
        /// </summary>
        public static string GIDS_UseSecureConnectionToolTip {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_UseSecureConnectionToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use tab between IP and Name.
        /// </summary>
        public static string GIDS_useTabBetweenIpAndName {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_useTabBetweenIpAndName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using C weighting as recognized by our company * See Definitions Tab.
        /// </summary>
        public static string GIDS_usingCWeightingRecA {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_usingCWeightingRecA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using Z (none) weighting as recognized by our company * See Definitions Tab.
        /// </summary>
        public static string GIDS_usingZWeightingRecA {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_usingZWeightingRecA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Valid).
        /// </summary>
        public static string GIDS_valid {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_valid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify Connection Info.
        /// </summary>
        public static string GIDS_VERIFY_CONNECTION_INFO {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_VERIFY_CONNECTION_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify that the device is stopped.
        ///Stopping the recording now.
        ///Please wait.
        /// </summary>
        public static string GIDS_VerifyMeterStopped {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_VerifyMeterStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string GIDS_version {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string GIDS_view {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_view", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Measurement Settings From Session.
        /// </summary>
        public static string GIDS_viewMeasurementSettings {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_viewMeasurementSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View System Properties.
        /// </summary>
        public static string GIDS_viewSystemProperties {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_viewSystemProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtual Dosimeters.
        /// </summary>
        public static string GIDS_virtualDosimeters {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_virtualDosimeters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voice Annotation.
        /// </summary>
        public static string GIDS_voiceAnnotation {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_voiceAnnotation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voice Record.
        /// </summary>
        public static string GIDS_voiceRecord {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_voiceRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voice Record files may be missing.
        /// </summary>
        public static string GIDS_voiceRecordsMayBeMissing {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_voiceRecordsMayBeMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume.
        /// </summary>
        public static string GIDS_volume {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V Volts.
        /// </summary>
        public static string GIDS_vVolts {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_vVolts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for internal meter to restart,
        ///please wait.
        /// </summary>
        public static string GIDS_waitForIntEtToRestart {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitForIntEtToRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for start data...  Please wait...
        /// </summary>
        public static string GIDS_waitingForConnection {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitingForConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for device to start reboot sequence, please wait...
        /// </summary>
        public static string GIDS_waitingForMeterToReboot {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitingForMeterToReboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to waiting for reboot.
        /// </summary>
        public static string GIDS_waitingForReboot {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitingForReboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for reconnect...  
        ///Please wait...
        ///If this continues to show after a few minutes then
        ///please manually disconnect and then re-connect.
        ///The device is supposed to automatically to restart
        ///its server as part of this process.  
        ///This shouldn&apos;t take long but the timeout is a
        ///minute.  Please wait...
        /// </summary>
        public static string GIDS_waitingForReconnect {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitingForReconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting until meter reconnected, please wait.
        /// </summary>
        public static string GIDS_waitUntilMeterReconnected {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitUntilMeterReconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting while the firmware file is being prepared, press Cancel to cancel the firmware download and remove the file..
        /// </summary>
        public static string GIDS_waitWhileFwFilePrepared {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_waitWhileFwFilePrepared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to do you want to export changes to the XMP file?.
        /// </summary>
        public static string GIDS_wantToExportChanges {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_wantToExportChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to would you like to save changes to?.
        /// </summary>
        public static string GIDS_wantToSaveChangesTo {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_wantToSaveChangesTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning ****.
        /// </summary>
        public static string GIDS_WARNING {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cert certificate is untrusted, try connecting to the device again in 30-90 seconds. If this still is a problem, please contact customer support.. 
        /// </summary>
        public static string GIDS_WARNING_CERT_UNTRUSTED {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_WARNING_CERT_UNTRUSTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: Downgrading the firmware on this device to an earlier version is not recommended.
        ///
        ///Before downgrading the firmware, please first download a firmware file for the SAME version as currently installed.  Both files will be saved.  If a problem is encountered, the first file will be used to upgrade the device back to its original firmware level..
        /// </summary>
        public static string GIDS_WARNING_DOWNGRADE_DOWNLOAD_FIRST {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_WARNING_DOWNGRADE_DOWNLOAD_FIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: .
        /// </summary>
        public static string GIDS_WarningLbl {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_WarningLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watchdog.
        /// </summary>
        public static string GIDS_watchdog {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_watchdog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weather.
        /// </summary>
        public static string GIDS_weather {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_weather", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weighting.
        /// </summary>
        public static string GIDS_weighting {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_weighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weighting must be set to A.
        /// </summary>
        public static string GIDS_weightingMustBe_A {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_weightingMustBe_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome.
        /// </summary>
        public static string GIDS_welcome {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_welcome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LD View Version ****.
        /// </summary>
        public static string GIDS_welcomeToNewVersion {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_welcomeToNewVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to What do you want to do?.
        /// </summary>
        public static string GIDS_WHAT_DO_YOU_WANT_TO_DO {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_WHAT_DO_YOU_WANT_TO_DO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when deleting files.
        /// </summary>
        public static string GIDS_whenDeletingFiles {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_whenDeletingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when downloading files.
        /// </summary>
        public static string GIDS_whenDownloadingFiles {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_whenDownloadingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to remain on the device?.
        /// </summary>
        public static string GIDS_whichMeterKept {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_whichMeterKept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wind Dir.
        /// </summary>
        public static string GIDS_windDir {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wind Direction.
        /// </summary>
        public static string GIDS_windDirection {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window.
        /// </summary>
        public static string GIDS_window {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_window", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The window must be set to Hanning in the measurement settings for the FFT function to work correctly.
        /// </summary>
        public static string GIDS_windowMustBeHanning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windowMustBeHanning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The window is not Hanning in the selected log session.  FFT analysis will not work unless the window is Hanning in the log session.
        /// </summary>
        public static string GIDS_windowNotHanning {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windowNotHanning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wind Speed.
        /// </summary>
        public static string GIDS_windSpeed {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WS.
        /// </summary>
        public static string GIDS_windSpeed_abbrev {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_windSpeed_abbrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wireless Qi.
        /// </summary>
        public static string GIDS_wirelessQi {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_wirelessQi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Worksheet Sort Error.
        /// </summary>
        public static string GIDS_worksheetSortError {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_worksheetSortError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel (*.xlsx) files have been saved to this folder.
        /// </summary>
        public static string GIDS_XLSX_FILES_SAVED_TO_FOLDER {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_XLSX_FILES_SAVED_TO_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y Axis.
        /// </summary>
        public static string GIDS_yAxis {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_yAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Years.
        /// </summary>
        public static string GIDS_YEARS {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_YEARS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string GIDS_YES {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_YES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom In/Out.
        /// </summary>
        public static string GIDS_zoomInOut {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_zoomInOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom the graph out one step.
        /// </summary>
        public static string GIDS_ZOOMOUT_BUTTON_TOOLTIP {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ZOOMOUT_BUTTON_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ω represents frequency weighting.
        /// </summary>
        public static string GIDS_ωRepresentsfrequencyweighting {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("GIDS_ωRepresentsfrequencyweighting", resourceCulture);
            }
        }
    }
}
