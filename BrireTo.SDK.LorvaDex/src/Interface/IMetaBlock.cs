using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One block of a meta data record, identified by its tag.
    /// </summary>
    public interface IMetaBlock
    {
        BlockTag BlockTag { get; set; }
    }
}
