using System;
using System.Diagnostics;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Where messages that fall out of the normal flow (debug output a server or script sends
    /// along with its answers) are delivered.
    /// </summary>
    public static class FallOut
    {
        /// <summary>
        /// Delivers debug messages to whoever listens for them.
        /// </summary>
        public static class PostOffice
        {
            /// <summary>
            /// Raised for each debug message; when nobody listens the message goes to the debug
            /// output.
            /// </summary>
            public static event Action<string> DebugMessage;

            public static void CallTheDebugMethod(string message)
            {
                Action<string> handler = DebugMessage;
                if (handler != null)
                {
                    handler(message);
                }
                else
                {
                    Debug.WriteLine(message);
                }
            }
        }
    }
}
