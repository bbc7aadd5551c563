using System;
using BrireTo.SDK.LorvaDex.Core;
using System.Collections.Generic;
using System.Linq;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Collects the reverberation time measurements of a record and averages their decay times.
    /// </summary>
    [Serializable]
    public class Rt60Calculator
    {
        public Rt60Method Method { get; set; }

        public Rt60SamplePeriod SamplePeriod { get; set; }

        public IList<MeasureRt60> Measurements { get; } = new List<MeasureRt60>();

        /// <summary>
        /// Mean decay time of one band over the measurements that hold a positive value for it;
        /// NaN when none does.
        /// </summary>
        public float Average(int band, Func<MeasureRt60, float[]> decayTimes)
        {
            var values = Measurements
                .Select(decayTimes)
                .Where(times => times != null && band < times.Length && times[band] > 0)
                .Select(times => times[band])
                .ToList();
            return values.Count == 0 ? float.NaN : values.Average();
        }
    }
}
