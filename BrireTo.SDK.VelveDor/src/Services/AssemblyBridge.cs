using System;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// Where the view models report errors they did not expect.
    /// </summary>
    public static class AssemblyBridge
    {
        /// <summary>
        /// Raised with each unexpected error after it was logged.
        /// </summary>
        public static event EventHandler<Exception> UnknownError;

        public static void Unknown_Error(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            Log.Error("Unexpected error", ex);
            UnknownError?.Invoke(null, ex);
        }
    }
}
