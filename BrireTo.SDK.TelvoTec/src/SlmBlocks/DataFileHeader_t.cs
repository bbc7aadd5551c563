using System;
using System.Runtime.InteropServices;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Header of a sound level meter data file: where the blocks of the record start and the sizes
    /// of a block tag and of a block offset.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataFileHeader_t : ISupportByteArrayConversion
    {
        public int BlockStart_;
        public int TagSize_;
        public int OffsetSize_;
    }
}
