/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class SecurityPermHelpers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]public SecurityPermHelpers()
        {
            
        }
    }
}
