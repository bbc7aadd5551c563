using System.Diagnostics;

namespace DrariTec.Utilities
{
    /// <summary>
    /// The app's own debug output, through the trace listeners the platform sets up.
    /// </summary>
    public static class AppDebug
    {
        public static void Log(string message)
        {
            Trace.WriteLine(message, "DrariTec");
        }
    }
}
