using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Type approval processing information block: the approval data of the instrument.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SRAPTBProcessingInfo_t : ISupportByteArrayConversion
    {
        public PTBInfo_t Info;
    }
}
