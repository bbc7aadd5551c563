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
            for (int i = 0; i < numTries && !precondition(); i++)
            {
                await Task.Delay(PollInterval);
            }
        }

        /// <summary>
        /// IRGENDWO GIBT ES EINEN TIMEOUT!
        /// </summary>
        /// <param name="precondition">The precondition.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Task&lt;System.Boolean&gt;.</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public async Task<bool> WaitUntilAsync(Func<bool> precondition, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (!precondition())
            {
                if (DateTime.UtcNow >= end)
                {
                    return false;
                }
                await Task.Delay(PollInterval);
            }
            return true;
        }

        /// <summary>
        /// How long to wait between two checks of the precondition.
        /// </summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(50);
    }
}
