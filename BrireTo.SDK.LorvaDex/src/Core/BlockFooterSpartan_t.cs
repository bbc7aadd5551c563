/*
 * Two-int trailer for a data block: a checksum and the closing tag marker.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using BrireTo.SDK.LorvaDex.Interface;

    [Serializable]
    public struct BlockFooterSpartan_t : ISupportByteArrayConversion
    {
        public int crc;             // data CRC
        public int endtag;          // end tag

    }
}
