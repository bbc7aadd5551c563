using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    public struct BlockInfo
    {
        /// <summary>
        /// type of last block parsed
        /// </summary>
        public BlockTag lastType;
        /// <summary>
        /// Type of the block being parsed now, while lastType keeps the previous one for order
        /// checks.
        /// </summary>
        public BlockTag type;
        /// <summary>
        /// header::len (block length)
        /// </summary>
        public int len;
        /// <summary>
        /// header::dataLen
        /// </summary>
        public int dataLen;
        /// <summary>
        /// header::numRecords
        /// </summary>
        public int numRecords;
        /// <summary>
        /// header::ver
        /// </summary>
        public int ver;
        /// <summary>
        /// beginning of block
        /// </summary>
        public long start;
        /// <summary>
        /// beginning of data
        /// </summary>
        public long dataStart;
        /// <summary>
        /// start + block length
        /// </summary>
        public long boundary;
        /// <summary>
        /// position of the block header in the record's bytes
        /// </summary>
        public long pos;
        /// <summary>
        /// 16-bit tag of a legacy block header
        /// </summary>
        public ushort tag;
    }
}
