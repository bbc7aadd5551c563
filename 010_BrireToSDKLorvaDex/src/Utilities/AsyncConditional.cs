using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class AsyncConditional.
    /// </summary>
    public class AsyncConditional : IAsyncConditional
    {
        /// <summary>
        /// ONLY USE IF YOU ARE SURE THAT THERE IS A NON UNLIMITED TIMER THATS GUARANTEED TO CALL THIS EVENTUALLY!
        /// </summary>
        /// <param name="precondition">The precondition.</param>
        /// <param name="numTries">The number tries.</param>
        /// <returns>Task.</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public async Task WaitUntilAsync(Func<bool> precondition, int numTries)
        {
        }

        /// <summary>
        /// IRGENDWO GIBT ES EINEN TIMEOUT!
        /// </summary>
        /// <param name="precondition">The precondition.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Task<bool> WaitUntilAsync(Func<bool> precondition, TimeSpan timeout)
        {
            return null;
        }
    }
}
