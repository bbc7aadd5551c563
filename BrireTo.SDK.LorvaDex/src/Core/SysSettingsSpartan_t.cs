namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// System settings of the instrument: date order, automatic power-off time in minutes and
    /// display backlight time in seconds.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SysSettingsSpartan_t : ISupportByteArrayConversion
    {
        public DateFormatSpartan_t dateFormat;
        public int autoOffTime;
        public int backlightTime;
    }
}
