using System.Diagnostics;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Debug output, written only while debugging is on.
    /// </summary>
    public static class DebugUtil
    {
        private static bool? s_debugState;

        /// <summary>
        /// On when set so, else while a debugger is attached.
        /// </summary>
        public static bool GetDebugState() => s_debugState ?? Debugger.IsAttached;

        public static void SetDebugState(bool? on) => s_debugState = on;

        public static void WriteLine(object value)
        {
            if (GetDebugState())
            {
                Debug.WriteLine(value);
            }
        }
    }
}
