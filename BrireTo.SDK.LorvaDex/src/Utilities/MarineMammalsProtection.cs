namespace BrireTo.SDK.LorvaDex.Utilities
{
    using Interface;
    using Legacy;

    /// <summary>
    /// Provides Marine mammals protection methods
    /// </summary>
    public class MarineMammalsProtection
    {
        /// <summary>
        /// The cr
        /// </summary>
        private readonly string _cr = "\n";

        /// <summary>
        /// The cache
        /// </summary>
        private IPersistenceManager _cache = null;

        /// <summary>
        /// The audio stream factory
        /// </summary>
        private readonly IAudioStreamFactory _factory;

        /// <summary>
        /// The log
        /// </summary>
        private readonly ILogFile _log;

        /// <summary>
        /// The s15 seconds
        /// </summary>
        private int _samples15seconds;

        /// <summary>
        /// The raw event trigger level
        /// </summary>
        private double _rawEventTriggerLevel;

        /// <summary>
        /// The raw trigger minus40 d b
        /// </summary>
        private double _rawTriggerMinus40dB;

        /// <summary>
        /// The raw fish selthreshold
        /// </summary>
        private double _rawFishSELThreshold;

        /// <summary>
        /// The sample rate
        /// </summary>
        private int _sampleRate;

        /// <summary>
        /// The pre peak samples
        /// </summary>
        private int _prePeakSamples;

        /// <summary>
        /// The post peak samples
        /// </summary>
        private int _postPeakSamples;

        /// <summary>
        /// The cancel processing
        /// </summary>
        private static bool s_cancelProcessing;

        /// <summary>
        /// The processing method
        /// </summary>
        private ProcessingType _processingMethod;

        /// <summary>
        /// Gets or sets a value indicating whether [cancel processing].
        /// </summary>
        /// <value>
        /// <c>true</c> if [cancel processing]; otherwise, <c>false</c>.
        /// </value>
        public static bool CancelProcessing
        {
            // This is static, so setting it affects every MarineMammalsProtection instance in the
            // process, including ones processing at the same time.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the processing method.
        /// </summary>
        /// <value>
        /// The processing method.
        /// </value>
        public ProcessingType ProcessingMethod
        {
            // Processing is started with its own ProcessingType argument, so a caller should keep
            // this property and that argument in agreement.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the raw event trigger level.
        /// </summary>
        /// <value>
        /// The raw event trigger level.
        /// </value>
        public double RawEventTriggerLevel
        {
            // This is a raw level, in the same units as the buffer samples it is compared with,
            // not a decibel value.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the raw trigger minus40 d b.
        /// </summary>
        /// <value>
        /// The raw trigger minus40 d b.
        /// </value>
        public double RawTriggerMinus40dB
        {
            // This is a raw level, kept separately from RawEventTriggerLevel. Set the two together
            // so they stay consistent.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the raw fish selthreshold.
        /// </summary>
        /// <value>
        /// The raw fish selthreshold.
        /// </value>
        public double RawFishSELThreshold
        {
            // This raw threshold is what is handed to ProcessTheEvent as rawFishSELThreshold.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the s15 seconds.
        /// </summary>
        /// <value>
        /// The s15 seconds.
        /// </value>
        public int Samples15seconds
        {
            // This is a count of samples, so it depends on the sample rate used for the record
            // being processed.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the pre peak samples.
        /// </summary>
        /// <value>
        /// The pre peak samples.
        /// </value>
        public int PrePeakSamples
        {
            // This is a sample count taken before the peak. It must stay non-negative, and it
            // should fit inside the circular buffer together with PostPeakSamples.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the post peak samples.
        /// </summary>
        /// <value>
        /// The post peak samples.
        /// </value>
        public int PostPeakSamples
        {
            // This is a sample count taken after the peak. Together with PrePeakSamples it bounds
            // the span kept around an event.
            set
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarineMammalsProtection"/> class.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="factory">The factory.</param>
        /// <param name="logProvider">The log provider.</param>
        public MarineMammalsProtection(IPersistenceManager options, IAudioStreamFactory factory, ILogProvider logProvider)
        {
        }

        /// <summary>
        /// Processes the marine mammals sound records.
        /// </summary>
        /// <param name="rec">The record.</param>
        /// <param name="method">The method.</param>
        public void ProcessMarineMammalsSoundRecords(SlmRecord rec, ProcessingType method)
        {
        }

        /// <summary>
        /// Processes the marine mammals sound record.
        /// </summary>
        /// <param name="rec">The record.</param>
        /// <param name="soundRec">The sound record.</param>
        /// <param name="audioCalFactor">The audio cal factor.</param>
        /// <param name="audioRecNum">The audio record number.</param>
        public void ProcessMarineMammalsSoundRecord(SlmRecord rec, SoundRecord soundRec, double audioCalFactor, int audioRecNum)
        {
        }

        /// <summary>
        /// Processes the event.
        /// </summary>
        /// <param name="rec">The record.</param>
        /// <param name="dataBuffer">The data buffer.</param>
        /// <param name="beginIndex">The begin index.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="peak">The peak.</param>
        /// <param name="rawFishSELThreshold">The raw fish selthreshold.</param>
        /// <param name="sampleCnt">The sample count.</param>
        /// <param name="len">The length.</param>
        /// <param name="recNum">The record number.</param>
        private static void ProcessTheEvent(SlmRecord rec, MMCircularBuffer<double> dataBuffer, int beginIndex, int sampleRate, double peak, double rawFishSELThreshold, int sampleCnt, int len, int recNum)
        {
        }

        /// <summary>
        /// Writes the audio data to file.
        /// </summary>
        /// <param name="soundRec">The sound record.</param>
        public void WriteAudioDataToFile(SoundRecord soundRec)
        {
        }

        /// <summary>
        /// Writes the buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public void WriteBuffer(double[] buffer)
        {
        }

        /// <summary>
        /// A circular buffer to hold marine mammal data
        /// </summary>
        /// <typeparam name="T"></typeparam>
        private class MMCircularBuffer<T>
        {
            /// <summary>
            /// The buffer
            /// </summary>
            private T[] buffer;

            /// <summary>
            /// The next push index
            /// </summary>
            private int nextPushIndex;

            /// <summary>
            /// The next pop index
            /// </summary>
            private int nextPopIndex;

            /// <summary>
            /// The length
            /// </summary>
            private readonly int _length;

            /// <summary>
            /// Gets the length.
            /// </summary>
            /// <value>
            /// The length.
            /// </value>
            public int Length { get; }

            /// <summary>
            /// Initializes a new instance of the <see cref="MMCircularBuffer{T}"/> class.
            /// </summary>
            /// <param name="length">The length.</param>
            public MMCircularBuffer(int length)
            {
            }

            /// <summary>
            /// Pushes the specified o.
            /// </summary>
            /// <param name="o">The o.</param>
            public void Push(T o)
            {
            }

            /// <summary>
            /// Sets the pop index.
            /// </summary>
            /// <param name="index">The index.</param>
            public void SetPopIndex(int index)
            {
            }
        }
    }
}
