namespace BrireTo.SDK.LorvaDex.Extensions {
    using System.Collections.Generic;
    using System.Linq;

    using BrireTo.SDK.LorvaDex.Interface;

    public static class HasIdExtensions {
        /// <summary>
        /// The first id at or above startBounds, going up in steps of stepSize, that no entry of
        /// the list holds; e.g. 1000000, then 1100000 when that one is taken.
        /// </summary>
        public static int GetNextId<T>(this IEnumerable<T> query, int startBounds = 1000000, int stepSize = 100000)
            where T : IHasId {
            var taken = new HashSet<int>(query.Select(entry => entry.Id));
            int next = startBounds;
            while (taken.Contains(next))
                next += stepSize;
            return next;
        }
    }
}
