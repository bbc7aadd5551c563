using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Adds nothing beyond the TaldeFen base and a parameterless constructor.
    /// </summary>
    public class SlmConvert: TaldeFen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlmConvert()
        {
        }
    }
}
