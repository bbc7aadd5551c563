/*
 * Extension methods that observe a task without the caller awaiting it, routing any fault to an
 * optional handler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Extensions
{
    // This pattern coerced to the code to the preferred pattern
    public static class TaskExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void SafeFireAndForget(this Task task, bool keepContext = false, Action<Exception> onException = null)
        {
            // When onException is null the filter fails, and the exception escapes this async void
            // method unhandled.
            try
            {
                // With keepContext false, the continuation, and therefore onException, does not
                // return to the captured context.
                await task.ConfigureAwait(keepContext);
            }
            catch (Exception ex) when (onException != null)
            {
                onException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void SafeFireAndForget<T>(this Task<T> task, bool keepContext = false, Action<Exception> onException = null) where T : IDisposable
        {
            try
            {
                await task;
            }
            catch (Exception ex) when (onException != null)
            {
                onException(ex);
            }
        }
    }
}
