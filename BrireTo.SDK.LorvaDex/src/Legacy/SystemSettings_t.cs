using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// System settings block. Older meter types store the scaled values as fixed point (x 256);
    /// the parser converts them after reading.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SystemSettings_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Lock combinations; the first guards the internal settings, the third the external
        /// ones.
        /// </summary>
        public int Combination1;
        public int Combination2;
        public int Combination3;

        public float CoarseWtMax;
        public int BatteryCapacity;
        public float MaxCaLevel;
        public int DoseNoDisplay;
        public int SoundMass;
        public float DynamicSeparator;
        public float StabilityFactor;
        public float PressureOffset;
        public int RemotePressureReference;
    }
}
