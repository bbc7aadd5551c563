using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// The meta data appended to a data file: the manifest and the general, comment, chart and
    /// edit band blocks. A new record starts with empty blocks.
    /// </summary>
    [Serializable]
    public class MetaDataRecord : IMetaDataRecord
    {
        public MetaDataRecord()
        {
            ManifestBlock = new ManifestMetaBlock();
            GeneralBlock = new GeneralMetaBlock();
            CommentBlock = new CommentMetaBlock();
            ChartBlock = new ChartMetaBlock();
            EditBandBlock = new EditBandMetaBlock();
        }

        public ManifestMetaBlock ManifestBlock { get; set; }

        public GeneralMetaBlock GeneralBlock { get; set; }

        public CommentMetaBlock CommentBlock { get; set; }

        public ChartMetaBlock ChartBlock { get; set; }

        public EditBandMetaBlock EditBandBlock { get; set; }

        public bool IsModified { get; set; }

        /// <summary>
        /// The blocks that are present, the manifest first.
        /// </summary>
        public IEnumerable<IMetaBlock> Blocks
        {
            get
            {
                if (ManifestBlock != null) yield return ManifestBlock;
                if (GeneralBlock != null) yield return GeneralBlock;
                if (CommentBlock != null) yield return CommentBlock;
                if (ChartBlock != null) yield return ChartBlock;
                if (EditBandBlock != null) yield return EditBandBlock;
            }
        }

        IManifestMetaBlock IMetaDataRecord.ManifestBlock => ManifestBlock;

        IGeneralMetaBlock IMetaDataRecord.GeneralBlock => GeneralBlock;

        ICommentMetaBlock IMetaDataRecord.CommentBlock => CommentBlock;

        IChartMetaBlock IMetaDataRecord.ChartBlock => ChartBlock;

        IEditBandMetaBlock IMetaDataRecord.EditBandBlock => EditBandBlock;
    }
}
