using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One calibration or calibration check: when it was made, the level read and the offset that
    /// was applied.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalData2_t : ISupportByteArrayConversion
    {
        public uint Timestamp;
        public float Level;
        public float Offset;
    }
}
