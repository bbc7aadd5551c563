using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.VelveDor.Interface
{
    /// <summary>
    /// The stored connection of a meter, under the meter's id.
    /// </summary>
    public interface IMeterConnectionEntry : IHasId
    {
        KnownMeterEntry Connection { get; }
    }
}
