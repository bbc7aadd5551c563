namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Overall data of a measurement: start and stop time, run time, and the
    /// time zone the times were taken in.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public partial struct OverallDataSpartan_t : ISupportByteArrayConversion
    {
        public uint startTime;
        public uint stopTime;
        public uint runTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TimeZone;
        public SpartanModelType Model;  // model the measurement was taken with
    }
}
