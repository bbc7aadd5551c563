using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Type approval information of the instrument: the approval identifier and the version of the
    /// approved processing.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct PTBInfo_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SlmConstants.Sz16_)]
        public string ApprovalId;
        public uint Version;
    }
}
