using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// The broadband detectors of one record: the A and C detectors that follow the meter's fast
    /// or impulse setting, then the slow, fast and impulse detectors of A and C weighting.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DetectorTs_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// Fast and impulse detectors of one weighting; a meter fills the one its type uses.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FastImpulse : ISupportByteArrayConversion
        {
            public Detector_t F;
            public Detector_t I;
        }

        public FastImpulse A;
        public FastImpulse C;

        public Detector_t AS;
        public Detector_t AF;
        public Detector_t AI;
        public Detector_t CS;
        public Detector_t CF;
        public Detector_t CI;
    }
}
