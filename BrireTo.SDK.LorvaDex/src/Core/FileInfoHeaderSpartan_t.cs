namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// File header; name is a fixed 16-character field, and size counts header plus data.
    /// </summary>
    [Serializable]
    public struct FileInfoHeaderSpartan_t : ISupportByteArrayConversion
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public String name;         // the file name FILE_NAME_LENGTH = 16
        public int tag;             // the file tag
        public int ver;             // the file version
        public int size;            // combined header + data size 
        /// <summary>
        /// CRC over the data part only, so the header is excluded when checking it.
        /// </summary>
        public int crc;             // CRC for data partition only
    }
}
