namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Measurement settings of a record: time history period, run mode, and
    /// the dose exchange rate, threshold and criterion.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MeasSettingsSpartan_t : ISupportByteArrayConversion
    {
        public uint thPeriod;
        public uint runMode;
        public int exchangeRate;
        public float threshold;
        public float criterion;
    }
}
