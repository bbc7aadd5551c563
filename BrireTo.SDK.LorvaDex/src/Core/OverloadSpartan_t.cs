namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Overloads of a measurement: how many occurred and their total duration.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OverloadSpartan_t : ISupportByteArrayConversion
    {
        public uint count;
        public uint duration;
    }
}
