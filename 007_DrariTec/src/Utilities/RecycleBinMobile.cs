using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Empty IRecycleBin.
    /// </summary>
    public class RecycleBinMobile : IRecycleBin
    {
    }
}
