using System.Linq;
using System.Threading;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// Hands out ids for new entries of the project tree. Project ids lie above the ids of meters,
    /// so the two never meet.
    /// </summary>
    public static class Id
    {
        /// <summary>
        /// The first id given to a project.
        /// </summary>
        public const int ProjectBase = 1000000;

        private static int s_lastProjectId;

        /// <summary>
        /// An id no entry of <paramref name="role"/> has yet: above the ids stored in the data
        /// store and those handed out before.
        /// </summary>
        public static int NewId(EntryRole role)
        {
            int stored = IoC.Get<IDataStoreProvider>()?.DataStore?.Read<ProjectEntry>()
                .Where(p => p.Role == role)
                .Select(p => p.Id)
                .DefaultIfEmpty(0)
                .Max() ?? 0;

            int last;
            int next;
            do
            {
                last = Volatile.Read(ref s_lastProjectId);
                next = System.Math.Max(System.Math.Max(last, stored), ProjectBase - 1) + 1;
            }
            while (Interlocked.CompareExchange(ref s_lastProjectId, next, last) != last);
            return next;
        }
    }
}
