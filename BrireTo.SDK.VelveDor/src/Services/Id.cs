using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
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

        /// <summary>
        /// An id no stored entry of <paramref name="role"/> has yet, from
        /// <see cref="ProjectBase"/> up.
        /// </summary>
        public static int NewId(EntryRole role)
        {
            IEnumerable<ProjectEntry> stored = IoC.Get<IDataStoreProvider>()?.DataStore?.Read<ProjectEntry>()
                .Where(p => p.Role == role) ?? Enumerable.Empty<ProjectEntry>();
            return stored.GetNextId(ProjectBase);
        }
    }
}
