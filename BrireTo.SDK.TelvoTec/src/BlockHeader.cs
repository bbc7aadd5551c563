using System;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Block headers of sound level meter records.
    /// </summary>
    public static class BlockHeader
    {
        /// <summary>
        /// The block tag of a legacy 16-bit tag: legacy tags carry the block tag's own number, so a
        /// number that is no block tag maps to NONE_DEFINED.
        /// </summary>
        public static BlockTag MapTagBackwardsFromTar(ushort tar)
        {
            var tag = (BlockTag)tar;
            return Enum.IsDefined(typeof(BlockTag), tag) ? tag : BlockTag.NONE_DEFINED;
        }
    }
}
