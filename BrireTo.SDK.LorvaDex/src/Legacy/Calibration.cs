using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// One calibration of a measurement, as a summary report shows it before and after the run:
    /// the level the meter was calibrated to and when that happened.
    /// </summary>
    public class Calibration
    {
        /// <summary>
        /// Calibration level in dB.
        /// </summary>
        public double Level { get; set; }

        /// <summary>
        /// When the calibration was made; null when the record holds none.
        /// </summary>
        public DateTime? Time { get; set; }
    }
}
