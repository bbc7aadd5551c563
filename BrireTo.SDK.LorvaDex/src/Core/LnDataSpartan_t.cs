namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Ln data of a measurement: the sample the measurement started at, the configuration index of
    /// each Ln block and the Ln levels packed 19 per block (percentiles 1 to 19).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LnDataSpartan_t : ISupportByteArrayConversion
    {
        public uint MeasStartSample;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumLns_, ArraySubType = UnmanagedType.I4)]
        public int[] LnCfgIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SlmConstants.NumLns_ * 19, ArraySubType = UnmanagedType.R4)]
        public float[] Ln;
    }
}
