using System;
using System.Diagnostics;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.BraviRa.Legacy
{
    /// <summary>
    /// Ends the transmission with a meter's SLM server.
    /// </summary>
    public static class XonTransmissionService
    {
        /// <summary>
        /// Closes the connection's TCP link; with <paramref name="dispose"/> the connection is
        /// disposed as well.
        /// </summary>
        public static void TerminateSlmCommunications(ILDConnection connection, bool dispose)
        {
            if (connection == null)
            {
                return;
            }
            try
            {
                connection.SafeClient?.Close();
            }
            catch (ObjectDisposedException)
            {
                // Already closed.
            }
            if (dispose)
            {
                connection.Dispose();
            }
            Trace.TraceInformation("Communications with {0} terminated", connection.LDIdentifier);
        }
    }
}
