namespace BrireTo.SDK.LorvaDex.Core
{
    using System;

    /// <summary>
    /// Device status bits as flags; some entries are multi-bit fields, not single flags.
    /// </summary>
    [Flags]
    public enum Indicator : uint
    {
        None                = 0,
        UsbPresent          = 0x00000001,
        UsbActivePrimary    = 0x00000002,   // debug only
        BatteryPowered      = 0x00000004,
        UsbPowered          = 0x00000008,
        ExternalyPowered    = 0x00000010,

        /// <summary>
        /// Two-bit field for the file operation; test it as (value &amp; 0x60), not with HasFlag,
        /// since Delete is a subset of ToInternal.
        /// </summary>
        FileOperationLSB            = 0x00000020,   // file operation bits in progress, 00: no operation
        FileOperationMSB            = 0x00000040,
        FileOperationDelete         = FileOperationLSB,
        FileOperationFromInternal   = FileOperationMSB,
        /// <summary>
        /// 0x20 + 0x40 = 0x60, both bits set.
        /// </summary>
        FileOperationToInternal     = FileOperationLSB + FileOperationMSB,

        PowerSave           = 0x00000080,   // 1: Power Save active, 0: Not in Power Save
        DisplayBacklightOff = 0x00000100,   // 1: display backlight off, 0: display ON 

        Charging            = 0x00000200,   // BATTERY_CHRG_FLAG

        /////////////////////////////////////////////////////////////////////////////////////
        // Reflect type of image currently running as found by system boot
        // also known as manufacturingSettings, the bit pattern:
        //   00 = main application
        //   01 = boot loader
        //   10 = recovery firmware
        //   11 = invalid
        /////////////////////////////////////////////////////////////////////////////////////
        RecoveryImage       = 0x00000400,

        /////////////////////////////////////////////////////////////////////////////////////
        // Wi-Fi connection status  
        ////////////////////////////////////////////////////////////////////////////////////
        WiFiStation0        = 0x00000800,   // accessed by use_wifi()   
        WiFiStation1        = 0x00001000,   // deprecated, must not be used
        /// <summary>
        /// Wi-Fi state is a field under WiFiAllBits (0x3800); compare (value &amp; WiFiAllBits)
        /// against a state rather than testing single bits.
        /// </summary>
        WiFiStation2        = WiFiStation0 | WiFiStation1,
        WiFiStation3        = 0x00002000,   // reserved for future use
        /// <summary>
        /// 0x2800 is station 0 plus the high bit, so AccessPoint also sets the WiFiStation0 bit.
        /// </summary>
        WiFiAccessPoint     = 0x00002800,   // NB: ap has high bit set 
        WiFiDisconnected    = 0x00003000,   // set to FF during startup
        WiFiAllBits         = 0x00003800,

        NtpTimeSync         = 0x00004000,   // NTP Time Synchronized
        GpsTimeSync         = 0x00008000,   // GPS Time Synchronized

        PrinterPresent      = 0x00010000,   // USB Printer attached

        StreamingAudio          = 0x00020000,   // Streaming Audio enabled
        FileSystemCheck         = 0x00040000,   // meter checks filesystem | used to tell the UI to do disk check after processing a file
        FileSystemFormat        = 0x00080000,   // meter is formatting file system
        FileSystemFormatRestor  = 0x00100000,   // meter is restoring file system
        FileOpenIpcLocal        = 0x00200000,   // local ui is viewing a data file
        FileOpenIpcRemote       = 0x00400000,   // remote ui is viewing a data file
        FileOpenUsbRemote       = 0x00800000,   // ipc file is open due to USB data transfer

        SftpFilePushBusy        = 0x01000000,   // SFTP Busy with file transfer
/////////////////////////////////////////////////////////////////////////////////////
// Setting change bits:
//   00 no settings changed
//   01 measurement settings changed
//   10 device-wide settings changed
//   11 TBD
/////////////////////////////////////////////////////////////////////////////////////
        SettingChangeBit0   = 25,

        SettingChangeBit1   = 26,
        /// <summary>
        /// Mask 0x06000000; shift right by 25 gives 0 to 3, where 1 means measurement settings and
        /// 2 means device settings.
        /// </summary>
        SettingChange0      = 0x02000000,   // bit 0
        SettingChange1      = 0x04000000,   // bit 1
        SettingChangeBits   = 0x06000000,
        SettingChangeMask   = 0x06000000,
        SettingChangeBitShiftLSB = 25,

        /// <summary>
        /// DevBusy and SlmBusy share the same bit.
        /// </summary>
        DevBusy                     = 0x08000000,   // Device is busy, do not talk to it.
        SlmBusy                     = 0x08000000,   // Device is busy, do not talk to it.

        UsingTEDS               = 0x10000000,   // mic is recognised as TEDS

        SslRequired             = 0x20000000,   // device WiFi requires SSL   
        AuthRequired            = 0x40000000,   // device WiFi requires Authentication 
        GuestNoPassword         = 0x80000000,   // device using GuestNoPassword profile
    }
}
