/*
 * Contract for stored entities: exposes each one's identifier as a string.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.TeldeVex.Interface
{
    public interface IEntity
    {
        string IdStr { [MethodImpl(MethodImplOptions.NoInlining)] get; }

    }
}
