using System;
using System.Diagnostics.CodeAnalysis;

namespace BrireTo.SDK.MimeMex
{
    /// <summary>
    /// Strings not to be localized.  Try to do as few as possible.
    /// When possible, use formatting to create meaningful result or
    /// avoid requiring two versions of the same string apart from the 
    /// numeric values.
    /// </summary>

    [ExcludeFromCodeCoverage()]
    public class NoLocalize
    {
        public NoLocalize()
        {
            // Every constant here is reached through the type name, so any attempt to create an
            // instance fails at once instead of yielding a useless object.
            throw new Exception("Instantiation Violation! An attempt was mad to instantiate a static class");
        }

        #region Valid Configuration Modes

        // AUDIO MNEUMONICS
        public const string Hanning = "Hanning";

        // LETTERS
        public const string A = "A";
        public const string SYMpercent = "%";
        public const string E = "E";
        public const string R = "R";
        public const string W = "W";
        public const string T = "T";

        // OTHER comma-calar-sep-value
        public const string already_belongs = "already belongs";
        public const string eq = "eq";

        // Project Octave
        public const string N8 = "8";
        public const string N40 = "40";
        /// <summary>
        /// The parenthesised form keeps the peak label distinct from the plain max and min labels
        /// below.
        /// </summary>
        public const string peak_PARmaxPAR = "pk (max)";
        public const string max = "max";
        public const string min = "min";

        // SAFETY EXPOSURE
        public const string SEA = "SEA";
        /// <summary>
        /// A single token as written; it is not built from other labels here and must not be split.
        /// </summary>
        public const string LAFTM5 = "LAFTM5";

        // SOUND LEVEL MEASUREMENTS
        public const string peak = "pk";
        public const string Ieq = "Ieq";

        // VEHICLE MOTION
        public const string V = "V";

        // OVERLOAD IN EN-IE, ISO 9612
        public const string Ldn = "LDN";

        // OVERLOAD IN EN-IE
        public const string LDay = "LDay";

        // OVERLOAD IN EN-IE
        public const string LNight = "LNight";

        // OVERLOAD IN EN-IE
        public const string Lden = "LDEN";

        // OVERLOAD IN EN-IE
        public const string LEvening = "LEvening";

        // MICROPHONE EQUIVALENT LEVELS
        /// <summary>
        /// Leq-d,  is sometimes denoted as Ld, LD or Lday.
        /// </summary>
        public const string LeDay = "LeDay";

        /// <summary>
        /// Leq-n,  is sometimes denoted as Ln, LN or Lnight.
        /// </summary>
        public const string LeNight = "LeNight";

        /// <summary>
        /// Completes the day, night and evening set of LeDay and LeNight labels.
        /// </summary>
        public const string LeEvening = "LeEvening";

        // OTHER
        public const string Tms = "Tms";
        public const string BLE = "BLE";
        public const string CPM = "CPM";
        public const string dB = "dB";
        public const string dBA = "dBA";
        public const string FFT_RMS = "FFT RMS";
        public const string INT_ET = "INT-ET";
        public const string LepTime = "Lep (t)";
        public const string Ln = "Ln";
        public const string LNF = "LNF";
        public const string OBA = "OBA";
        public const string OBA_OVLD = "OBA OVLD";
        public const string OVLD = "OVLD";
        public const string THD = "THD";
        public const string TWAtime = "TWA (t)";
        public const string USB = "USB";

        /// <summary>
        /// These section titles are kept untranslated so they match the same text wherever it is
        /// read or written.
        /// </summary>
        public const string TimeHistory = "Time History";
        public const string MeasHistory = "Measurement History";
        public const string EventHistory = "Event History";
        public const string MM_EventHistory = "MM Event History";
        public const string Summary = "Summary";

        #endregion Valid Configuration Modes
    }
}
