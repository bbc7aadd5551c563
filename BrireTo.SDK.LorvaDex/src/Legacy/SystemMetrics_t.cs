using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Health readings of the instrument during a record.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SystemMetrics_t : ISupportByteArrayConversion
    {
        public float BatteryVoltage;
        public float InternalTemperature;
        public uint PowerOnTime;
    }
}
