/*
 * Declares two record layouts for one set of measurement results: run timing and counts, three
 * DetectorTs_t entries, then per-band Detector_t entries. slm spells out twelve octave fields and
 * thirty-six third fields one by one. slm2 holds the same bands as fixed-size marshaled arrays and
 * appends three LevelStats_t fields. Neither struct has methods.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    #region slm
    [Serializable]
    public struct slm : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public UInt32 flags;
        public float runtime;
        public float pausetime;
        public UInt32 count;
        public UInt32 starttime;
        public UInt32 endtime;

        public DetectorTs_t a;
        public DetectorTs_t c;
        public DetectorTs_t z;

        public Detector_t octave3;
        public Detector_t octave4;
        public Detector_t octave5;
        public Detector_t octave6;
        public Detector_t octave7;
        public Detector_t octave8;
        public Detector_t octave9;
        public Detector_t octave10;
        public Detector_t octave11;
        public Detector_t octave12;
        public Detector_t octave13;
        public Detector_t octave14;

        public Detector_t third8;
        public Detector_t third9;
        public Detector_t third10;
        public Detector_t third11;
        public Detector_t third12;
        public Detector_t third13;
        public Detector_t third14;
        public Detector_t third15;
        public Detector_t third16;
        public Detector_t third17;
        public Detector_t third18;
        public Detector_t third19;
        public Detector_t third20;
        public Detector_t third21;
        public Detector_t third22;
        public Detector_t third23;
        public Detector_t third24;
        public Detector_t third25;
        public Detector_t third26;
        public Detector_t third27;
        public Detector_t third28;
        public Detector_t third29;
        public Detector_t third30;
        public Detector_t third31;
        public Detector_t third32;
        public Detector_t third33;
        public Detector_t third34;
        public Detector_t third35;
        public Detector_t third36;
        public Detector_t third37;
        public Detector_t third38;
        public Detector_t third39;
        public Detector_t third40;
        public Detector_t third41;
        public Detector_t third42;
        public Detector_t third43;
    }
    #endregion
    #region slm2
    /// <summary>
    /// Up to the end of the third array, slm2 has the same field order, types and counts as slm, so
    /// in a sequential layout that leading part lines up with slm and the three LevelStats_t fields
    /// follow it.
    /// </summary>
    public struct slm2 : BrireTo.SDK.LorvaDex.Interface.ISupportByteArrayConversion
    {
        public UInt32 flags;
        public float runtime;
        public float pausetime;
        public UInt32 count;
        public UInt32 starttime;
        public UInt32 endtime;

        public DetectorTs_t a;
        public DetectorTs_t c;
        public DetectorTs_t z;

        /// <summary>
        /// Index 0 holds the band that slm names octave3, so octave[n] matches the slm field
        /// octave(n+3); for example, octave[11] is octave14.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Detector_t[] octave;

        /// <summary>
        /// Index 0 holds the band that slm names third8, so third[k] matches the slm field
        /// third(k+8); for example, third[35] is third43, covering 8 through 43.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public Detector_t[] third;

        /// <summary>
        /// Simple view of the A and B channels and the seal level, expanded from the level tables.
        /// </summary>
        public LevelStats_t MaxA;
        public LevelStats_t MaxB;
        public LevelStats_t SealLevel;
    }
    #endregion
}
