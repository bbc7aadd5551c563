namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Time weighted average accumulator: the dose summed so far, the time it covers, the exchange
    /// rate it is summed with and the length of one sample.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Twa_t : ISupportByteArrayConversion
    {
        public float AccDose;
        public float Duration;
        public int ExchangeRate;
        public float sampleTime;
        [MarshalAs(UnmanagedType.U1)]
        public bool HasData;
    }
}
