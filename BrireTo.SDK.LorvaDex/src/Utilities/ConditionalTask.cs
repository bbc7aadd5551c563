/*
 * Holds no state or behaviour; its only member is a parameterless constructor that does nothing.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Runtime.CompilerServices;

    public class ConditionalTask
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConditionalTask()
        {
        }
    }
}
