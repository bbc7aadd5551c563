namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Ln statistics set-up as the instrument reports it: bin layout, level range, under and over
    /// bin indices, percent range and the number of spectra the statistics run over.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LnStatConfig_t : ISupportByteArrayConversion
    {
        public int n_bins_per_dB;
        public float bin_resolution_decibel;
        public float lowest_decibel;
        public float highest_decibel;
        public float span_decibel;
        public int n_stat_bins;
        public int n_ln_bins;
        public int under_index;
        public int over_index;
        public float lowest_ln_percent;
        public float highest_ln_percent;
        public int n_spectra;
    }
}
