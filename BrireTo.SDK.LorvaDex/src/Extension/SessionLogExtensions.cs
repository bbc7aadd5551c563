namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Collections.Generic;
    using BrireTo.SDK.LorvaDex.Core;

    public static class SessionLogExtensions {
        /// <summary>
        /// Seconds the logged sessions cover inside a range. The log holds the sessions as pairs of
        /// entries, the start of a session followed by its end. start and stop are seconds from the
        /// first entry; start = stop = 0 is the whole log. A last session without an end counts up
        /// to stop, and not at all for the whole log.
        /// </summary>
        public static uint GetSessionLogTotalDuration(this IList<SessionLogEntry_t> sessionLog, long start = 0, long stop = 0) {
            if (sessionLog == null || sessionLog.Count == 0) {
                return 0;
            }

            bool wholeLog = start == 0 && stop == 0;
            if (!wholeLog && stop <= start) {
                return 0;
            }

            long origin = sessionLog[0].Timestamp;
            long rangeStart = wholeLog ? long.MinValue : origin + start;
            long rangeStop = wholeLog ? long.MaxValue : origin + stop;

            long total = 0;
            for (int i = 0; i < sessionLog.Count; i += 2) {
                long sessionStart = sessionLog[i].Timestamp;
                long sessionStop;
                if (i + 1 < sessionLog.Count) {
                    sessionStop = sessionLog[i + 1].Timestamp;
                }
                else if (!wholeLog) {
                    sessionStop = rangeStop;
                }
                else {
                    break;
                }

                long from = Math.Max(sessionStart, rangeStart);
                long to = Math.Min(sessionStop, rangeStop);
                if (to > from) {
                    total += to - from;
                }
            }

            return total > uint.MaxValue ? uint.MaxValue : (uint)total;
        }
    }
}
