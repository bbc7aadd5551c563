using System;
using BrireTo.SDK.LorvaDex.Core;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// The session log of a record: the run, pause and stop entries in the order the meter wrote
    /// them.
    /// </summary>
    [Serializable]
    public class SessionLog
    {
        /// <summary>
        /// One log entry: when it happened (seconds since the Unix epoch), what happened and why.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public long Time { get; set; }

            public SpartanSLogType Type { get; set; }

            public SpartanSLogCause Cause { get; set; }
        }

        public IList<Entry> Entries { get; } = new List<Entry>();

        public int Count => Entries.Count;

        public void Add(long time, SpartanSLogType type, SpartanSLogCause cause)
        {
            Entries.Add(new Entry { Time = time, Type = type, Cause = cause });
        }
    }
}
