namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// One measurement history entry: its flags, start time and run time in seconds.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MeasHistSpartan_t : ISupportByteArrayConversion
    {
        public uint flags;
        public uint startTime;
        public float runTime;
    }
}
