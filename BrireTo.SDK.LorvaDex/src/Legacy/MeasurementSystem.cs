using System;
using System.Runtime.InteropServices;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Parts of the measurement system a meter describes in its records.
    /// </summary>
    public static class MeasurementSystem
    {
        /// <summary>
        /// Microphone of the measurement system: its sensitivity range, polarization and serial
        /// number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MicInfo
        {
            /// <summary>
            /// Lower end of the range in tens of dB above 54: the range runs from
            /// (value - 54) * 10 dB up 100 dB.
            /// </summary>
            public byte SensLower54ToUpper54;

            public ResponsePolarization_t Polarization;

            public int SerialNumber;
        }
    }
}
