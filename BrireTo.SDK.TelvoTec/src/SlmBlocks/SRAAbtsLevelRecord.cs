using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Room acoustics background level record: when the level was taken, in seconds since 1970
    /// (UTC).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SRAAbtsLevelRecord : ISupportByteArrayConversion
    {
        public uint Timestamp;
    }
}
