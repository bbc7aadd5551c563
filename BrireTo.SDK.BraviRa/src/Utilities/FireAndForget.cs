using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Runs work off the caller's path; a failure is traced rather than lost.
    /// </summary>
    public static class FireAndForget
    {
        public static void Execute(Action action)
        {
            if (action == null)
            {
                return;
            }
            Task.Run(action).ContinueWith(
                t => Trace.TraceError("Background work failed: {0}", t.Exception?.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
