using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Services;

namespace BrireTo.SDK.BraviRa.Monitors
{
    /// <summary>
    /// The communications state the scheduled synchronisation works with.
    /// </summary>
    public partial class ScheduleMonitor
    {
        private LDCommServer LDCommSvr => LDCommServer.Instance;

        /// <summary>
        /// True when <paramref name="connection"/> still has requests waiting for answers, so its
        /// link must stay held rather than be released.
        /// </summary>
        private bool CheckIfConnectionWasBusyPriorDisconnect(IDaemonConnection connection)
        {
            return connection != null && connection.IsConnected && connection.IsBusy;
        }
    }
}
