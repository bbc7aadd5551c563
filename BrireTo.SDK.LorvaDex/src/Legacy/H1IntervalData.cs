using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One stored interval of a vibration record: the weighted acceleration of each axis and
    /// their vector sum, with the peak and overload state.
    /// </summary>
    [Serializable]
    public class H1IntervalData
    {
        public DateTime Time { get; set; }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        public float Sum { get; set; }

        public float PeakX { get; set; }

        public float PeakY { get; set; }

        public float PeakZ { get; set; }

        public bool Overload { get; set; }

        /// <summary>
        /// Root-sum-of-squares of the three axes.
        /// </summary>
        public float VectorSum => (float)Math.Sqrt((X * X) + (Y * Y) + (Z * Z));
    }
}
