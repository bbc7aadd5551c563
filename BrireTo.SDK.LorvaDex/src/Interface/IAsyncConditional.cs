using System;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Waits asynchronously for a condition to become true.
    /// </summary>
    public interface IAsyncConditional
    {
        Task WaitUntilAsync(Func<bool> precondition, int numTries);

        /// <summary>
        /// Completes with false when <paramref name="timeout"/> passes first.
        /// </summary>
        Task<bool> WaitUntilAsync(Func<bool> precondition, TimeSpan timeout);
    }
}
