/*
 * SummaryDefinition gathers the summary of a report for one SlmRecord. Its constructor takes that
 * record, and it keeps a meter file name and two Calibration values, one before the measurement
 * and one after. Text fields (file names, model, serial number, firmware, software, user,
 * description, location, note) and the start, end, run and pause times are write-only properties.
 * Duration, PreCalTime, PostCalTime and CalDeviation are read-only.
 */
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Core.ReportGen
{
    public class SummaryDefinition
    {
        /// <summary>
        /// The SlmRecord given to the constructor; it is private, with no property that exposes it.
        /// </summary>
        private SlmRecord model;

        private string _meterFileName;

        /// <summary>
        /// _preCal and _postCal are Calibration values of the same type, one for before the
        /// measurement and one for after; PreCalTime, PostCalTime and CalDeviation are the
        /// read-only members beside them.
        /// </summary>
        private Calibration _preCal;

        private Calibration _postCal;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SummaryDefinition(SlmRecord record)
        {
        }

        /// <summary>
        /// Set-only, like the other text fields here, so callers cannot read a value back through
        /// this property.
        /// </summary>
        public string MeterFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Unlike MeterFileName, which has _meterFileName beside it, this has no field of its own
        /// in this class.
        /// </summary>
        public string PCFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Model
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string SerialNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Firmware
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Software
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string User
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Location
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string Note
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// StartTime, EndTime, RunTime and PauseTime are doubles and set-only.
        /// </summary>
        public double StartTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// A float, while the other time members are double: a float converts to double implicitly,
        /// but assigning a double to a float needs an explicit cast.
        /// </summary>
        public float Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }

        public double EndTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double RunTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double PauseTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double PreCalTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }

        public double PostCalTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }

        /// <summary>
        /// A read-only double, declared after PreCalTime and PostCalTime.
        /// </summary>
        public double CalDeviation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }
    }
}
