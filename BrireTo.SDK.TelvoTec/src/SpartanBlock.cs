using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// One block of a block-structured meter file: its tag and version, where its header lies in
    /// the file and its data. In the file a block is a BlockHeaderSpartan_t (start tag
    /// StartTagSeed + tag, version, data length), the data, and a BlockFooterSpartan_t (CRC-32 of
    /// the data, end tag = -start tag).
    /// </summary>
    public class SpartanBlock
    {
        public SpartanBlock(BlockTagSpartan tag, int version, long offset, byte[] data)
        {
            Tag = tag;
            Version = version;
            Offset = offset;
            Data = data;
        }

        public BlockTagSpartan Tag { get; }

        public int Version { get; }

        /// <summary>
        /// Position of the block header in the file.
        /// </summary>
        public long Offset { get; }

        public byte[] Data { get; }

        /// <summary>
        /// Sound recordings, which a merge writes after the measurement blocks.
        /// </summary>
        public bool IsSound => Tag == BlockTagSpartan.SoundRecords;

        /// <summary>
        /// Blocks added to the file after it was downloaded: their tags lie above the last one the
        /// meter creates.
        /// </summary>
        public bool IsDownloaded => Tag > BlockTagSpartan.LastMeterBlockTag;
    }
}
