namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using System.Runtime.InteropServices;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// File manifest: the number of files in use and the header of each (6 entries in manifest
    /// version 2).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ManifestBlockSpartan_t : ISupportByteArrayConversion
    {
        public int numEntries;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SpartanConstants.NumManifestEntries_)]
        public FileInfoHeaderSpartan_t[] entries;
    }
}
