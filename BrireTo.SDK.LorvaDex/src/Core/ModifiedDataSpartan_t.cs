namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Legacy;

    /// <summary>
    /// Overall values recalculated over a chosen part of the time history. Every level carries the
    /// time it occurred; runTime is the run length those values cover.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ModifiedDataSpartan_t : ISupportByteArrayConversion
    {
        /// <summary>
        /// A peak detector result: the level and when it occurred.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PeakDetect : ISupportByteArrayConversion
        {
            public LevelTs_t Level;
        }

        public uint runTime;

        public LevelTs_t LAeq;
        public LevelTs_t LCeq;
        public LevelTs_t LZeq;
        public LevelTs_t LZ_Pk;
        public LevelTs_t LCPk;
        public LevelTs_t LAFmax;
        public LevelTs_t LAFmin;
        public LevelTs_t LCFmax;
        public LevelTs_t LCFmin;
        public LevelTs_t LZFmax;
        public LevelTs_t LZFmin;
        public LevelTs_t SEF;
        public LevelTs_t DoseRate;
        public LevelTs_t Dose;
        public LevelTs_t Twa;
        public LevelTs_t Ln;
        public LevelTs_t Background;
        public LevelTs_t PSPL;

        public PeakDetect LapkMaxDetect;
        public PeakDetect LapkMinDetect;
        public PeakDetect LcpkMaxDetect;
        public PeakDetect LcpkMinDetect;
        public PeakDetect LzpkMaxDetect;
        public PeakDetect LzpkMinDetect;
    }
}
