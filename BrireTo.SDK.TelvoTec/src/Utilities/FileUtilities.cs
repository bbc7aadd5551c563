using BrireTo.SDK.TelvoTec.Helper;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Sizes and offsets of the parts of a sound level meter data file.
    /// </summary>
    public static class FileUtilities
    {
        /// <summary>
        /// Size of the file header; the first record address is at byte 128 of it.
        /// </summary>
        public const int FileHeaderSize = 160;

        /// <summary>
        /// Size of a block header; a block is its header, its data and its footer.
        /// </summary>
        public const int BlockHeaderSize = IOHelper.BLK_SIZE;

        public const int BlockFooterSize = 16;

        /// <summary>
        /// Offset of the 16-bit tag in the header of a legacy block.
        /// </summary>
        public const int Tag_Offset = 4;
    }
}
