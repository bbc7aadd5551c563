using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// First meta block of a file: where the meter data ends, where the next meta block starts and
    /// the list of meta blocks that follow.
    /// </summary>
    public interface IManifestMetaBlock : IMetaBlock
    {
        long EndOfMeterDataPos { get; set; }

        long NextMetaBlockPos { get; set; }

        string Version { get; set; }

        IList<MetaBlockInfo> BlockList { get; set; }
    }
}
