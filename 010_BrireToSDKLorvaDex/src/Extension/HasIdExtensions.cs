namespace BrireTo.SDK.LorvaDex.Extensions {
    using System.Collections.Generic;
    using System.Linq;

    using BrireTo.SDK.LorvaDex.Interface;

    public static class HasIdExtensions {
        /// <summary>
        /// Takes the first id at or above startBounds that is not in the list, rounds it down to a
        /// multiple of stepSize and adds one step. With no such id this gives stepSize, e.g.
        /// 100000.
        /// </summary>
        public static int GetNextId<T>(this IEnumerable<T> query, int startBounds = 1000000, int stepSize = 100000)
            where T : IHasId {
            return query.Select(entry => entry.Id)
                        .FirstOrDefault(p => !query.Any(entry => entry.Id == p) && p >= startBounds) / stepSize
                 * stepSize + stepSize;
        }
    }
}
