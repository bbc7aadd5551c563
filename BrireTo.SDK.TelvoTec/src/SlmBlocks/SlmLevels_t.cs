using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Ln table of one detector: the A and C detectors that follow the fast or impulse setting,
    /// the slow, fast and impulse detectors of A and C weighting, the seal level and the band
    /// levels.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlmLevels_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Fast and impulse detectors of one weighting; a meter fills the one its type uses.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FastImpulse : ISupportByteArrayConversion
        {
            public Level_t F;
            public Level_t I;
        }

        /// <summary>
        /// Band levels: the spectrum of the detector.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Bands : ISupportByteArrayConversion
        {
            public Spectra_t Spectra;
        }

        public FastImpulse A;
        public FastImpulse C;

        public Level_t AS;
        public Level_t AF;
        public Level_t AI;
        public Level_t CS;
        public Level_t CF;
        public Level_t CI;

        public Level_t ECold;

        public Bands B;
    }
}
