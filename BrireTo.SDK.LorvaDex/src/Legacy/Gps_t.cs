using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Position fix stored with a record: latitude and longitude in degrees and minutes, altitude
    /// in metres and the time of the fix.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Gps_t : ISupportByteArrayConversion
    {
        public degmin Latitude;
        public degmin Longitude;
        public float Altitude;
        public uint Timestamp;
    }
}
