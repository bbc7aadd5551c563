/*
 * Holds static load flags and a lock object next to a private generic helper that takes a type and
 * a map from T to named ILDRecord-to-float functions, and asks the type for its non-public
 * members.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System;
    using System.Collections.Generic;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public static class DisplayableMetricHelpers
    {
        private static bool s_loaded;
        private static bool s_loading;
        private static object s_lock = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadMetricLookupEntries<T>(Type type, Dictionary<T, Dictionary<string, Func<ILDRecord, float>>> map)
        {
            // Without BindingFlags.Public, public members are not returned.
            IEnumerable<MemberInfo> members = type.GetMembers(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
    }
}
