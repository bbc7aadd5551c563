/*
 * File entry: a 16-character inline name, size in bytes, UTC time as a uint, and an index.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System.Runtime.InteropServices;

    public struct IoFileInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string fileName;
        public int fileSize;            // in bytes
        public uint fileTime;           // UTC time
        public int fileIndex;
    }
}
