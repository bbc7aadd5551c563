using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// One entry of the event table: when the event started, in seconds since 1970 (UTC). A
    /// class, so an entry that was not read is null.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class EventEntry_t : ISupportByteArrayConversion
    {
        public uint StartTime;
    }
}
