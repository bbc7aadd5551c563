namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Holds marine mammals event data
    /// </summary>
    public class MarineMammalsData
    {
        /// <summary>
        /// The rms
        /// </summary>
        private double rmsField;

        /// <summary>
        /// The sel
        /// </summary>
        private double selField;

        /// <summary>
        /// The peak
        /// </summary>
        private double peakField;

        /// <summary>
        /// The p90
        /// </summary>
        private double p90Field;

        /// <summary>
        /// The start time
        /// </summary>
        private double startTimeField;

        /// <summary>
        /// The audio record number
        /// </summary>
        private int audioRecordNumField;

        /// <summary>
        /// Gets or sets the RMS.
        /// </summary>
        public double Rms
        {
            // Rms is one of the six values set together by the constructor for a single event.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the sel.
        /// </summary>
        public double Sel
        {
            // Sel belongs to the same event as the other values, identified by StartTime and
            // AudioRecordNum.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the peak.
        /// </summary>
        public double Peak
        {
            // Peak is stored as a double and has the same units as the raw levels used when it was
            // computed.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the p90.
        /// </summary>
        public double P90
        {
            // P90 is one of the six values the constructor sets together for one event.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        public double StartTime
        {
            // StartTime is a double and is paired with AudioRecordNum to locate the event.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the audio record number.
        /// </summary>
        public int AudioRecordNum
        {
            // AudioRecordNum identifies which audio record the event came from, so events from
            // different records stay apart.
            set
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarineMammalsData"/> class.
        /// </summary>
        /// <param name="rms">The RMS.</param>
        /// <param name="sel">The sel.</param>
        /// <param name="peak">The peak.</param>
        /// <param name="p90">The p90.</param>
        /// <param name="startTime">The start time.</param>
        /// <param name="audioRecNum">The audio record number.</param>
        public MarineMammalsData(double rms, double sel, double peak, double p90, double startTime, int audioRecNum)
        {
        }
    }
}
