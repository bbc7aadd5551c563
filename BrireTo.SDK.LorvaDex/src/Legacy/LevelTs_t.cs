using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One level with the time it occurred; the timestamp is in seconds, relative or absolute as
    /// the owning record says.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LevelTs_t : ISupportByteArrayConversion
    {
        public float level;
        public uint timestamp;
    }
}
