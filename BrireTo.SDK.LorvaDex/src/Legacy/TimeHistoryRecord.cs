using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One time history entry: its time stamp and the values of the stored metrics, in the
    /// column order of the record's time history options.
    /// </summary>
    [Serializable]
    public class TimeHistoryRecord
    {
        public TimeHistoryRecord(long timestamp, float[] values)
        {
            Timestamp = timestamp;
            Values = values ?? new float[0];
        }

        /// <summary>
        /// Seconds since the Unix epoch.
        /// </summary>
        public long Timestamp { get; }

        public float[] Values { get; }

        public int Count => Values.Length;

        public float this[int index] => Values[index];
    }
}
