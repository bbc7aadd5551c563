using System;
using System.Collections.Generic;
using LDStrings;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Read-only values shared by the record readers; callers import them with using static.
    /// </summary>
    public static class ReadOnlyConstants
    {
        /// <summary>
        /// The start of meter time: meter timestamps count seconds from 1970-01-01 00:00:00 UTC.
        /// </summary>
        public static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The JSON property names written for the StringResources keys.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> StringLookup = new Dictionary<string, string>
        {
            { StringResources.Level, nameof(StringResources.Level) },
            { StringResources.TimeOfOccurrence, nameof(StringResources.TimeOfOccurrence) },
        };
    }
}
