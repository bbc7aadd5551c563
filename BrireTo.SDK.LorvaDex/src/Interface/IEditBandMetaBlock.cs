using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Meta block with the edit bands of a record, keyed by band id.
    /// </summary>
    public interface IEditBandMetaBlock : IMetaBlock
    {
        SortedList<int, EditBandInfo> EditBands { get; set; }

        /// <summary>
        /// True when the end of a band was moved to fit the record.
        /// </summary>
        bool EndAdjusted { get; set; }
    }
}
