using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Meta block with the comments (markers) placed on a record's worksheets.
    /// </summary>
    public interface ICommentMetaBlock : IMetaBlock
    {
        List<MarkerInfo> Markers { get; set; }
    }
}
