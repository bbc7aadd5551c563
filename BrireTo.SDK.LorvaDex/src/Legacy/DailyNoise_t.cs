using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Community noise of one day: the hourly Leq values (hour 0 first) and the day-night and day-
    /// evening-night levels built from them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DailyNoise_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.HoursPerDay_, ArraySubType = UnmanagedType.R4)]
        public float[] HourlyLeq;
        public float Ldn;
        public float Lden;
    }
}
