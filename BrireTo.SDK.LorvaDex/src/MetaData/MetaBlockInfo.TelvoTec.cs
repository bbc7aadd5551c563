using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// What a sound level meter record keeps of a meta block besides its directory entry: the block
    /// bytes, and where the block is moved to when the record is rebuilt.
    /// </summary>
    public partial class MetaBlockInfo
    {
        /// <summary>
        /// Block level under which a record keeps its meta blocks.
        /// </summary>
        public const int BlockLevel = 0;

        /// <summary>
        /// Entry for the manifest block, carrying the manifest's version; not placed in the file
        /// yet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MetaBlockInfo(ManifestMetaBlock manifest)
            : this(BlockTag.MT_Manifest)
        {
            ExtraInfo = manifest?.Version;
        }

        /// <summary>
        /// The block's bytes.
        /// </summary>
        public byte[] Data
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Places the block at start plus shift.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddOffset(long start, long shift)
        {
            Offset = start + shift;
        }
    }
}
