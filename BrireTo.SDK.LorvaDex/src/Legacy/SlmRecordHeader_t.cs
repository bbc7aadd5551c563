using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// 32-byte header of a tagged sound level meter record: its tag, its length, the block
    /// attributes and the address of the next record. A record ends where the next one begins, so
    /// it starts at NextRecordAddress - SLMRecordLength.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SlmRecordHeader_t : ISupportByteArrayConversion
    {
        public ulong Tag;
        public long SLMRecordLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Attributes;
        public long NextRecordAddress;
    }
}
