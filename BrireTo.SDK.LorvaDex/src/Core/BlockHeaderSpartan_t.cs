namespace BrireTo.SDK.LorvaDex.Core
{
    using System;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Binary header that comes before a data block; the fields are read in declared order, so
    /// reordering them breaks parsing of stored blocks.
    /// </summary>
    [Serializable]
    public struct BlockHeaderSpartan_t : ISupportByteArrayConversion
    {
        public int starttag;        // start tag
        public int ver;             // data version
        public int length;          // length of data packet
    }
}
