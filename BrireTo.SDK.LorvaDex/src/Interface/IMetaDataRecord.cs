using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// The meta data section of a data file: the manifest that lists the blocks, and one block
    /// each for the general information, the comments, the charts and the edit bands.
    /// </summary>
    public interface IMetaDataRecord
    {
        IManifestMetaBlock ManifestBlock { get; }

        IGeneralMetaBlock GeneralBlock { get; }

        ICommentMetaBlock CommentBlock { get; }

        IChartMetaBlock ChartBlock { get; }

        IEditBandMetaBlock EditBandBlock { get; }

        /// <summary>
        /// Every block of the record, the manifest first.
        /// </summary>
        IEnumerable<IMetaBlock> Blocks { get; }

        /// <summary>
        /// True once a block was changed and the record must be written back.
        /// </summary>
        bool IsModified { get; set; }
    }
}
