using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Monitors
{
    /// <summary>
    /// What the monitors share with the application: its log and the legacy device mapping.
    /// </summary>
    public static class App
    {
        private static ILogFile s_logger;

        /// <summary>
        /// The application's log: the one set here, else a log of the registered log provider.
        /// </summary>
        public static ILogFile Logger
        {
            get => s_logger ?? (s_logger = TraceLogFile.For("Monitors"));
            set => s_logger = value;
        }

        public static LegacyMappingManager LegacyMappingManager { get; } = new LegacyMappingManager();
    }
}
