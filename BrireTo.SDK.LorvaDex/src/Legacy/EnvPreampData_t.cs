using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Environment readings of an environmental preamplifier: temperature in degrees Celsius,
    /// relative humidity in percent and whether the heater is on.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EnvPreampData_t : ISupportByteArrayConversion
    {
        public float Temperature;
        public float Humidity;
        public int HeaterOn;
    }
}
