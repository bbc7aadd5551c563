/*
 * Declares a fixed-layout weather summary record and the small enums that go with it. The struct
 * carries wind speed, an eight-slot wind direction table, three ADC channels, and rain and hail
 * figures, mostly as average, maximum, minimum or total values. It has no methods and implements
 * ISupportByteArrayConversion. The enums are plain integer codes, and the transducer unit list
 * packs its unit group into the upper bits.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    [Serializable]
    public struct WeatherData_t : ISupportByteArrayConversion
    {
        public float WindSpeedAvg;
        public float WindSpeedMax;
        public float WindSpeedMin;

        /// <summary>
        /// When the struct is marshaled, this array is laid out inline as exactly eight 32-bit
        /// unsigned values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U4)]
        public uint[] WindDirStats;

        public float WindDirMax;
        public float ADC1Avg;
        public float ADC1Max;
        public float ADC1Min;
        public float ADC2Avg;
        public float ADC2Max;
        public float ADC2Min;
        public float ADC3Avg;
        public float ADC3Max;
        public float ADC3Min;
        public float RainTotal;
        public float RainMaxRate;
        public float RainDuration;
        /// <summary>
        /// These private running sums and counts cannot be reached from outside, yet they stay in
        /// the field sequence, so in a sequential layout they still take space between RainDuration
        /// and HailTotal.
        /// </summary>
        private UInt32 WindAccm;
        private UInt32 WindCount;
        private float ADC1Accm;
        private UInt32 ADC1Count;
        private float ADC2Accm;
        private UInt32 ADC2Count;
        private float ADC3Accm;
        private UInt32 ADC3Count;

        public float HailTotal;
        public float HailMaxRate;
        public float HailDuration;
    }
    public enum WeatherEnable
    {
        None = 0,
        WeatherInt = 1,
        Vaisala = 2,
    }
    public enum Weighting
    {
        Ws = 0,
        Fa = Ws + 1,
        Fb = Fa + 1,
        Fc = Fb + 1,
        Wh = Fc + 1,
        Wm = Wh + 1,
        Wb = Wm + 1,
        Wc = Wb + 1,
        Wd = Wc + 1,
        We = Wd + 1,
        Wg = We + 1,
        Wj = Wg + 1,
        Wk = Wj + 1,
    }
    public enum WeightingNdx : byte
    {
        A = 0,
        C = 1,
        Z = 2
    }
    public enum WindDirection
    {
        Compass = 0,
        Degrees = Compass + 1,
        Percent = Degrees + 1,
        Volts = Percent + 1,
    }
    /// <summary>
    /// Each unit group starts at a multiple of 0x10000, so value &gt;&gt; 16 gives the group:
    /// Acceleration_ms2 is 0x10003 and yields 1, Velocity_mm_s is 0x20005 and yields 2, and Custom
    /// yields 0.
    /// </summary>
    public enum XducerUnitsList
    {
        Custom = 0,
        // acceleration
        Acceleration_g = 0x10000,
        Acceleration_fts2 = (Acceleration_g + 1),
        Acceleration_ins2 = (Acceleration_fts2 + 1),
        Acceleration_ms2 = (Acceleration_ins2 + 1),
        Acceleration_cms2 = (Acceleration_ms2 + 1),
        Acceleration_mms2 = (Acceleration_cms2 + 1),

        // velocity
        Velocity_mil_s = 0x20000,
        Velocity_ft_s = (Velocity_mil_s + 1),
        Velocity_in_s = (Velocity_ft_s + 1),
        Velocity_m_s = (Velocity_in_s + 1),
        Velocity_cm_s = (Velocity_m_s + 1),
        Velocity_mm_s = (Velocity_cm_s + 1),

        // displacement
        Displacement_mil = 0x30000,
        Displacement_ft = (Displacement_mil + 1),
        Displacement_in = (Displacement_ft + 1),
        Displacement_m = (Displacement_in + 1),
        Displacement_cm = (Displacement_m + 1),
        Displacement_mm = (Displacement_cm + 1),
    }
}
