using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// A calibration check made before or after a run: when, on which axis, and the expected and
    /// measured levels.
    /// </summary>
    [Serializable]
    public class CalCheckRecord
    {
        public DateTime Time { get; set; }

        public string Axis { get; set; }

        public double ExpectedLevel { get; set; }

        public double MeasuredLevel { get; set; }

        public double Deviation => MeasuredLevel - ExpectedLevel;

        /// <summary>
        /// True when the check lies within tolerance of the expected level.
        /// </summary>
        public bool Passed(double tolerance) => Math.Abs(Deviation) <= tolerance;
    }
}
