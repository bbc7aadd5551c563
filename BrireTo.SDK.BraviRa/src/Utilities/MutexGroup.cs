using System;
using System.Threading;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Guards meter synchronisations: while one holds the group, no other starts.
    /// </summary>
    public static class MutexGroup
    {
        private static int s_syncActive;

        /// <summary>
        /// True while a synchronisation holds the group.
        /// </summary>
        public static bool IsSyncActive => Volatile.Read(ref s_syncActive) != 0;

        /// <summary>
        /// Runs <paramref name="action"/> holding the group when nothing else holds it; false
        /// (and <paramref name="action"/> not run) when something does.
        /// </summary>
        public static bool EnterSyncOnlyIfClear(Action action)
        {
            if (Interlocked.CompareExchange(ref s_syncActive, 1, 0) != 0)
            {
                return false;
            }
            try
            {
                action?.Invoke();
                return true;
            }
            finally
            {
                Volatile.Write(ref s_syncActive, 0);
            }
        }
    }
}
