/*
 * Gathers counts, sizes, dB limits, percentage thresholds, label arrays and lookup tables into one
 * static class. Literal values sit in internal const fields. The other values sit in private
 * static readonly fields, public get-only static properties and public static readonly arrays of
 * strings, floats and structs from the Legacy namespace, and all of these can be assigned only
 * during type initialization. The static constructor runs once, before the first read of any
 * static field or property, and reading a const never triggers it.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// These constants are used to synchronize the server database to the
    /// legacy instrument SLM_Constants
    /// </summary>
    public static class SlmConstants
    {
        /// <summary>
        /// Private static readonly values, so any assignment must sit in a field initializer or in
        /// the static constructor. This first group covers octave, channel, output and magnitude
        /// counts.
        /// </summary>
        private static readonly int _fullOctave;
        private static readonly int _thirdOctave;
        private static readonly int _doseChannels;
        private static readonly int _smsOutCount;
        private static readonly int _magnitude4;
        private static readonly int _magnitude5;
        private static readonly int _numEventCounters;
        private static readonly int _numCalibrators;
        private static readonly int _numPreampTypes;
        private static readonly int _numLns;
        private static readonly int _numCommunityNoise;
        private static readonly int _numMarkers;
        private static readonly int _numUserFields;
        /// <summary>
        /// Calibration table sizes. The consts CalTypes_ = 5 and CalHists_ = 11 below carry literal
        /// values under matching names.
        /// </summary>
        private static readonly int _calTypes;
        private static readonly int _calHists;
        private static readonly int _calDefs;
        private static readonly int _windDirStatsBins;
        private static readonly int _profileSize;
        private static readonly int _maxStringSize;
        /// <summary>
        /// Size fields named for 8 through 512. Of these, only Sz16_ below has a literal value
        /// shown, which is 16.
        /// </summary>
        private static readonly int _sz8;
        private static readonly int _sz16;
        private static readonly int _sz32;
        private static readonly int _sz64;
        private static readonly int _sz128;
        private static readonly int _sz256;
        private static readonly int _sz512;
        /// <summary>
        /// Ln binning parameters, stored as floats where the value is in dB and as ints where it
        /// counts bins.
        /// </summary>
        private static readonly int _lnBinsPerdB;
        private static readonly float _lnBinResolutiondB;
        private static readonly float _lnLowerdB;
        private static readonly float _lnUpperdB;
        private static readonly float _lnSpandB;
        private static readonly int _numStatBins;
        private static readonly int _numLnStatBins;
        private static readonly int _lnUnderBin;
        private static readonly int _lnOverBin;
        private static readonly float _lnMinPercent;
        private static readonly float _lnMaxPercent;
        /// <summary>
        /// File length limits. The literal values in this class are the consts MaxFileNameLength_ =
        /// 13, MaxUserFileNameLength_ = 16 and FileOverallTitleLength_ = 30.
        /// </summary>
        private static readonly int _maxFileLength;
        private static readonly int _maxSettingsFileLength;
        private static readonly int _maxUserFileLength;
        private static readonly int _fileOverallTitleLength;
        private static readonly int _maxStructVersion;
        /// <summary>
        /// FFT, decay and RT60 limits. The consts MaxFftLines_ = 6401, MaxDecaysPerPosition_ = 100
        /// and NumRt60TimeSamples_ = 1995 give literal values under matching names.
        /// </summary>
        private static readonly int _maxFftLines;
        private static readonly int _maxDecaysPerPosition;
        private static readonly int _numRt60TimeSamples;
        private static readonly float _percent05;
        private static readonly float _percent10;
        private static readonly float _percent90;
        private static readonly float _percent95;
        private static readonly float _percent100;
        /// <summary>
        /// Per mille means parts per thousand, so a share stated in per mille is ten times the same
        /// share stated in percent; keep the units apart when comparing these with the percent
        /// fields.
        /// </summary>
        private static readonly float _permil05;
        private static readonly float _permil10;
        private static readonly float _permil05Raw;
        private static readonly float _permil10Raw;
        private static readonly float _btLowLimit;
        private static readonly float _T20BkLowLimitdB;
        private static readonly float _T30BkLowLimitdB;
        private static readonly float _coFairThreshold;
        private static readonly float _coGoodThreshold;
        /// <summary>
        /// ChunkSize and the two Ln table versions are ints, while MaxCalScale and
        /// FlashSD2MinVersion are floats.
        /// </summary>
        private static readonly int _chunkSize;
        private static readonly float _maxCalScale;
        private static readonly float _flashSD2MinVersion;
        private static readonly int _legacyLnTableVersion;
        private static readonly int _newCalcLnVersion;

        /// <summary>
        /// The array references are fixed after type initialization, but the elements are not: any
        /// caller can overwrite one, and every other reader then sees the change.
        /// </summary>
        public static readonly string[] ObaFrequency;

        public static readonly string[] ObaFrequencyHz;

        public static readonly string[] ObaFrequencyAbreviated;

        public static readonly string[] ObaFrequencyCmp;
        
        public static readonly string[] ObaFullOctaveNoHz;

        public static readonly string[] ObaThirdOctaveNoHz;

        /// <summary>
        /// This is the only float array among the frequency tables. Nothing in this class ties its
        /// length to the string arrays above, so code that indexes several of them in step should
        /// check each length.
        /// </summary>
        public static readonly float[] ObaFrequencyValues;

        /// <summary>
        /// Label arrays. NumWeights_ = 3 below is the compile-time count whose name matches
        /// Weights.
        /// </summary>
        public static readonly string[] Weights;

        public static readonly string[] Detectors;

        public static readonly string[] DetectorsLong;

        public static readonly string[] WindDirs;

        public static readonly string[] WindDirUnits;

        public static readonly string[] RICorrections;

        /// <summary>
        /// Filter band tables built from the Legacy FilterFreqInfo_t type. FullOctaveBins_ = 12 and
        /// ThirdOctaveBins_ = 36 below are the matching literal bin counts.
        /// </summary>
        public static readonly FilterFreqInfo_t[] FullOctaveFilters;

        public static readonly FilterFreqInfo_t[] ThirdOctaveFilters;

        public static readonly Rt60ColInfo_t[] Rt60Columns;

        /// <summary>
        /// Three column order lists over Rt60ColOrder_t: one for all columns, one for T20 and one
        /// for T30.
        /// </summary>
        public static readonly Rt60ColOrder_t[] Rt60SumAll;

        public static readonly Rt60ColOrder_t[] Rt60SumT20;

        public static readonly Rt60ColOrder_t[] Rt60SumT30;

        public static readonly IsoGrades_t[] IsoGrades;

        /// <summary>
        /// Most lookup tables use GenericLookup_t. Rt60PeriodLookup and the FFT window, tone-seek
        /// delta and regression range lookups use GenericLookupFloat_t, so moving a table between
        /// the two groups changes its element type for every caller.
        /// </summary>
        public static readonly GenericLookup_t[] MaxRunTimeLookup;

        public static readonly GenericLookupFloat_t[] Rt60PeriodLookup;

        public static readonly GenericLookupFloat_t[] FftWindowLookup;

        public static readonly GenericLookupFloat_t[] FftToneSeekDeltaLookup;

        public static readonly GenericLookupFloat_t[] FftRegressionRangeLookup;

        public static readonly GenericLookup_t[] FftFreqSpanLookup;
        
        public static readonly GenericLookup_t[] FftLinesLookup;

        public static readonly GenericLookup_t[] FftRunModeLookup;

        public static readonly GenericLookup_t[] FftIntegrationMethodLookup;

        public static readonly GenericLookup_t[] MinFftCountLookup;

        public static readonly GenericLookup_t[] FftTonalityLookup;

        public static readonly GenericLookup_t[] SourceFrequency;


        /// <summary>
        /// Compile-time constants: their values are copied into each use site when that code is
        /// compiled. Unlike the properties below, they can appear where C# requires a constant,
        /// such as attribute arguments, switch case labels and default parameter values.
        /// </summary>
        internal const int DoseChannels_ = 2;
        internal const int SmsOutCount_ = 3;
        internal const int NtpServerCount_ = 4;
        internal const int NumWeights_ = 3;
        internal const int NumEventCounters_ = 5;
        internal const int NumCalibrators_ = 5;
        internal const int NumPreampTypes_ = 5;
        internal const int NumLns_ = 6;
        internal const int NumMarkers_ = 10;
        /// <summary>
        /// 36 = 12 × 3. Each octave splits into three third-octave bands, so the third-octave bin
        /// count is three times the full-octave count, and the two values should change together.
        /// </summary>
        internal const int FullOctaveBins_ = 12;
        internal const int ThirdOctaveBins_ = 36;
        internal const int CalTypes_ = 5;
        internal const int CalHists_ = 11;
        internal const int WindDirStatsBins_ = 8;
        internal const int ProfileSize_ = 120;
        internal const int MaxStringSize_ = 255;
        internal const int Sz16_ = 16;
        /// <summary>
        /// NumLnStatBins_ (2002) exceeds NumStatBins_ (2000) by exactly two. Code that sizes an
        /// array from one of these and indexes it by the other must allow for that gap.
        /// </summary>
        internal const int NumStatBins_ = 2000;
        internal const int NumLnStatBins_ = 2002;
        internal const int HoursPerDay_ = 24;
        internal const int MaxFileNameLength_ = 13;
        /// <summary>
        /// This is the only public const in the class. Other assemblies compile the value 16 into
        /// their own code, so changing it takes effect there only after they are rebuilt.
        /// </summary>
        public const int MaxUserFileNameLength_ = 16;
        internal const int FileOverallTitleLength_ = 30;
        internal const int MaxFftLines_ = 6401;
        internal const int MaxDecaysPerPosition_ = 100;
        internal const int NumRt60TimeSamples_ = 1995;

        /// <summary>
        /// Besides field initializers, this is the only place where the readonly fields and
        /// get-only static properties can be assigned. It runs at most once per application domain,
        /// and an exception thrown here makes every later access to the class throw
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SlmConstants()
        {
        }
        
        /// <summary>
        /// Get-only static auto-properties, each with its own compiler-generated backing field that
        /// can be set only during type initialization. NoInlining stops the JIT from inlining the
        /// getters, so each read stays a real method call.
        /// </summary>
        public static int FullOctave { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int ThirdOctave { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int DoseChannels { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int SmsOutCount { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Magnitude4 { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Magnitude5 { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumEventCounters{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumCalibrators{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumPreampTypes{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumLns{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumCommunityNoise{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumMarkers{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumUserFields{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int CalTypes{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int CalHists{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int CalDefs{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int WindDirStatsBins{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int ProfileSize{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxStringSize{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz8{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz16{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz32{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz64{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz128{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz256{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int Sz512{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int LnBinsPerdB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnBinResolutiondB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnLowerdB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnUpperdB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnSpandB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        /// <summary>
        /// These two properties share their names with the consts NumStatBins_ = 2000 and
        /// NumLnStatBins_ = 2002 above.
        /// </summary>
        public static int NumStatBins{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumLnStatBins{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int LnUnderBin{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int LnOverBin{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnMinPercent{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float LnMaxPercent{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxFileLength{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxSettingsFileLength{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxUserFileLength{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int FileOverallTitleLength{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxStructVersion{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxFftLines{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int MaxDecaysPerPosition{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NumRt60TimeSamples{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        /// <summary>
        /// Percent thresholds stored as floats, so equality tests on them are subject to float
        /// rounding.
        /// </summary>
        public static float Percent05{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Percent10{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Percent90{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Percent95{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Percent100{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Permil05{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Permil10{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Permil05Raw{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float Permil10Raw{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float BtLowLimit{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float T20BkLowLimitdB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float T30BkLowLimitdB{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float CoFairThreshold{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float CoGoodThreshold{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int ChunkSize{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static float MaxCalScale{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        /// <summary>
        /// FlashSD2MinVersion is a float, so a version compared against it is compared as a float.
        /// LegacyLnTableVersion and NewCalcLnVersion below are ints.
        /// </summary>
        public static float FlashSD2MinVersion{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int LegacyLnTableVersion{ [MethodImpl(MethodImplOptions.NoInlining)]get; }

        public static int NewCalcLnVersion{ [MethodImpl(MethodImplOptions.NoInlining)]get; }
    }
}
