/*
 * Holds the fixed sizes, format version numbers, meter command strings and tag-to-tag tables that
 * the rest of the SDK reads for these meters. Compile-time constants and the hand-assigned private
 * static readonly fields are both exposed through getter-only static properties. The static
 * constructor fills those readonly fields once, on first use of the class. The Ln statistics
 * values there are derived from one another, so their order of assignment matters. SpartanConvert
 * is a small subclass of TaldeFen whose only job is to set its default decimal digits to 3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Static only, so there are no instances. Because the class has an explicit static
    /// constructor, its field initializers and then the constructor body run on the first access to
    /// any static field, property or method. Reading a const such as NumObaBands_ does not trigger
    /// them, because the compiler copies const values into the calling code.
    /// </summary>
    public static class SpartanConstants
    {
        #region Structs and classes
        /// <summary>
        /// Exposed as MaxDosFilenameLen. A buffer that also holds the terminating zero needs 16 + 1
        /// = 17 bytes.
        /// </summary>
        internal const Int32 MaxDosFilenameLen_ = 16;  // Length not including \0
        internal const Int32 NumManifestEntries_ = 6;   // It's six for both M7, MX2, & M6
        /// <summary>
        /// The misspelled name is what NumWeightings returns, 3.
        /// </summary>
        internal const Int32 NumWeigthings_ = 3;
        internal const Int32 NumDetectors_ = 4;
        /// <summary>
        /// Both NumVirtDos and DoseChannels return this one constant, so the two always report the
        /// same count (4).
        /// </summary>
        internal const Int32 NumDosTwas_ = 4;
        /// <summary>
        /// Must stay equal to ObaBands_ and cover the nine band indexes Oba32Band_ through
        /// Oba8000Band_, which run from 0 to 8.
        /// </summary>
        internal const Int32 NumObaBands_ = 9;
        /// <summary>
        /// Read through Num821OctaveBins; 12 appears again as a bare literal in the NumOba48Bands_
        /// sum.
        /// </summary>
        internal const Int32 Num821OctaveBins_ = 12;
        /// <summary>
        /// Read through Num821ThirdBins. Its value, 36, is three times Num821OctaveBins_.
        /// </summary>
        internal const Int32 Num821ThirdBins_ = 36;
        // Nudge total bins to multiple of 16 for clean word alignment
        internal const Int32 NumOba48Bands_ = (9 + 12 + 36) - 9; // 9 + 12 + 36 - 9 = 48
        /// <summary>
        /// NumExcd returns this, 6.
        /// </summary>
        internal const Int32 NumExcd_ = 6;
        /// <summary>
        /// NumLn returns this, 6.
        /// </summary>
        internal const Int32 NumLn_ = 6;
        /// <summary>
        /// NumOptionsBanks returns this, 8.
        /// </summary>
        internal const Int32 NumOptionsBanks_ = 8;


        // If one of these lists is added to, the others should be added to as well. They need to be in the same order.
        public static SpartanFileBlock[] M730ManifestSections =
        {
            SpartanFileBlock.DeviceInfo, SpartanFileBlock.SystemSettings, SpartanFileBlock.MeasSettings,
            SpartanFileBlock.PrePostCal, SpartanFileBlock.Overall, SpartanFileBlock.Oba
        };

        /// <summary>
        /// Holds the same six blocks in the same order as M730ManifestSections, and six matches
        /// NumManifestEntries_. Neither array field is readonly, so any caller can replace an
        /// element or the whole array, and every later reader sees that change.
        /// </summary>
        public static SpartanFileBlock[] Mx21ManifestSections =
        {
            SpartanFileBlock.DeviceInfo, SpartanFileBlock.SystemSettings, SpartanFileBlock.MeasSettings,
            SpartanFileBlock.PrePostCal, SpartanFileBlock.Overall, SpartanFileBlock.Oba
        };

        /// <summary>
        /// Fixed text field sizes of 16, 32, 64 and 256 characters, kept as separate constants.
        /// </summary>
        internal const Int32 String16Len_ = 16;
        internal const Int32 String32Len_ = 32;
        internal const Int32 String64Len_ = 64;
        internal const Int32 String256Len_ = 256;
        /// <summary>
        /// The largest number of calibration history records the SDK expects.
        /// </summary>
        internal const Int32 NumCalibrationHistory_ = 11;   // Max cal history records
        internal const float OverallUpdateTime_ = 0.01f;        // Time in seconds between Overall updates
        /// <summary>
        /// The cast truncates the float quotient. With 0.01 seconds, 1 / 0.01 comes out at 100, so
        /// 100 updates per second. A period whose reciprocal fell just under a whole number would
        /// lose one, for example 99.99 becomes 99.
        /// </summary>
        internal const int OverallUpdatesPerSec_ = (int)(1.0f / OverallUpdateTime_);
        /// <summary>
        /// Zero-based indexes into a nine-entry band array, one index per octave band. Oba8000Band_
        /// = 8 is the last valid index for NumObaBands_ entries.
        /// </summary>
        internal const int Oba32Band_ = 0;
        internal const int Oba63Band_ = 1;
        internal const int Oba125Band_ = 2;
        internal const int Oba250Band_ = 3;
        internal const int Oba500Band_ = 4;
        internal const int Oba1000Band_ = 5;
        internal const int Oba2000Band_ = 6;
        internal const int Oba4000Band_ = 7;
        internal const int Oba8000Band_ = 8;
        /// <summary>
        /// This duplicates NumObaBands_, which also holds 9, and the ObaBands property takes its
        /// value from it. The two constants must change together.
        /// </summary>
        internal const int ObaBands_ = 9;
        /// <summary>
        /// Read through SaxThreshold as an int, 40000.
        /// </summary>
        internal const Int32 SaxThreshold_ = 40000;             // Exchange rate threshold level
        /// <summary>
        /// Read through ProfileGraphPoints, 120.
        /// </summary>
        internal const Int32 ProfileGraphPoints_ = 120;
        /// <summary>
        /// Read through RangeDataSize, 65.
        /// </summary>
        internal const Int32 RangeDataSize_ = 65;
        /// <summary>
        /// Upper size for the device description, 2048.
        /// </summary>
        internal const Int32 MaxDeviceDescLength_ = 2048;

        /// <summary>
        /// A float constant read through OshaHcCriterionLevel, 90.0.
        /// </summary>
        internal const float OshaHcCriterionLevel_ = 90.0f;    // For calculating Hearing Conservation Level

        #endregion

        /// <summary>
        /// These readonly fields can be assigned only in the static constructor below. Each one
        /// reads as 0, or null for strings, until that constructor's assignment runs.
        /// </summary>
        private static readonly int _maxStructVersion;
        private static readonly int _manifestVersion;
        private static readonly int _deviceInfoVersion;
        private static readonly int _deviceInfoVersion1;
        private static readonly int _systemSettingsVersion3;
        private static readonly int _systemSettingsVersion4;
        private static readonly int _measSettingsVersion2;
        private static readonly int _measSettingsVersion;
        private static readonly int _overallDataVersionV1;
        private static readonly int _overallDataVersion;
        private static readonly int _obaDataVersion1;
        private static readonly int _obaDataVersion;
        private static readonly int _lnConfigVersion;
        private static readonly int _lnDataVersion;
        private static readonly int _dailyDataVersion;
        private static readonly int _excdDataVersion;
        private static readonly int _prePostCalVersion;
        private static readonly int _profileDataVersion;
        private static readonly int _rangeDataVersion;
        private static readonly int _deviceDescVersion;
        private static readonly int _overallFileVersion;
        private static readonly int _m730overallFileVersion;
        private static readonly int _mx21overallFileVersion;
        private static readonly int _slogVersion;
        private static readonly int _thVersion;
        private static readonly int _mx21thVersion;
        private static readonly int _notesVersion;
        /// <summary>
        /// Set to "M730" in the static constructor and returned unchanged by ManifestString.
        /// </summary>
        private static readonly string _manifestString;
        private static readonly int _maxBumpSideSamples;
        private static readonly int _bumpCheckRowsToAverage;
        private static readonly int _bumpCheckMinDelta;
        private static readonly int _spreadsheetDefaultLastColumn;
        private static readonly int _measHistVersion2;
        private static readonly int _measHistAnyDataVersion;
        private static readonly int _measHistVersion;
        private static readonly uint _firstMetricColumnOffset;
        private static readonly int _agencyApprovalParserVersion;
        private static readonly string _m730ISImprovedBatteryVersion;
        private static readonly string _measHistLnAvailableVersion;

        #region Meter commands
        /// <summary>
        /// Every public const here is copied into the assemblies that use it when they are built.
        /// After the text of a command changes, code in other assemblies keeps the old text until
        /// it is rebuilt. The exact characters of each command are the value, so this block must
        /// not be reformatted or trimmed.
        /// </summary>
        public const string AllX21SettingsCommand = "S1:211?!NVjb";
        public const string AllSettingsCommand = "S1:111?!NVjb";
        public const string GetNotes = "S124?";
        public const string AddNote = "S124=";
        public const string GetMinStatus = "G";
        public const string GetAboutInfo = "G8";
        public const string GetLiveData = "G9";
        public const string GetFileList = "D2";
        public const string GetModeCommand = "R12!Vb";
        public const string RunCommand = "M1";
        public const string StopCommand = "M2";
        public const string PauseCommand = "M3";
        public const string ManualCalibrate = "M4";
        public const string PowerOff = "M5*130";
        public const string LockScreen = "M6*131";
        public const string UnlockScreen = "M7*132";
        public const string RebootMeter = "M8*133";
        public const string ResetUSB = "M9*134";
        public const string ResetMeasCommand = "M10";
        public const string StoreCommand = "M11";
        public const string FormatRestore = "S120=RESET";
        public const string MassStorageMode = "S119=";
        public const string DeleteFile = "D8,";
        public const string DeleteAllFiles = "D9*125";
        public const string GetTHGraphData = "D10";
        public const string GetNumTHRecs = "D11";
        public const string EnterDfuCommand = "S133=";
        public const string CalibrationDelta = "R90";
        public const string CalibrationLevel = "R91";
        public const string CalibrationHistory = "R92";
        public const string GetUnderrangeValues = "R142";
        public const string GetNoiseFloorValues = "R143";
        public const string GetPeakOverload = "R145";
        /// <summary>
        /// Its text holds both numbers, 93 and 94, that the next two commands each hold on their
        /// own.
        /// </summary>
        public const string CalHistoryNumberAndStored = "R93:94!NVj";
        public const string NumberStoredCalibrationRecords = "R93!NVj";
        public const string LastCalHistoryNumber = "R94!NVj";
        public const string AcceptCalibration = "S121=";
        public const string AcceptCalibrationWarning = "S123=";
        public const string GetSensitivity = "S12?";
        public const string SetEpochTime = "S13=";

        /// <summary>
        /// Four distinct byte tags, 1 through 4. Any code that picks a range record by tag depends
        /// on them staying distinct.
        /// </summary>
        public const byte RangeOverloadInfoTag = 1;
        public const byte RangeBbNoiseFloorInfoTag = 2;
        public const byte RangeBbUnderrangeInfoTag = 3;
        public const byte RangeObaUnderrangeInfoTag = 4;
        public const float NoiseFloorOffset = 6.94f;
        #endregion

        public const int CustomConfigValue = 5;

        /// <summary>
        /// Runs once, after every static field initializer in the class has run in textual order,
        /// including the three dictionaries and the ObaBands property initializer. It runs before
        /// the first use of any non-const member.
        /// </summary>
        static SpartanConstants()
        {
            // The versions come in pairs for some blocks: an older version and the current one.
            // The properties without a number suffix return the current value, for example
            // SystemSettingsVersion returns 4 while SystemSettingsVersion3 returns 3.
            _maxStructVersion = 2;
            _manifestVersion = 1;
            _deviceInfoVersion = 3;
            _deviceInfoVersion1 = 1;
            _systemSettingsVersion3 = 3;
            _systemSettingsVersion4 = 4;
            _measSettingsVersion2 = 2;
            _measSettingsVersion = 3;
            _overallDataVersionV1 = 1;
            _overallDataVersion = 2;
            _obaDataVersion1 = 1;
            _obaDataVersion = 2;
            _lnConfigVersion = 1;
            _lnDataVersion = 1;
            _dailyDataVersion = 1;
            _excdDataVersion = 1;
            _prePostCalVersion = 1;
            _profileDataVersion = 1;
            _rangeDataVersion = 1;
            _deviceDescVersion = 1;
            // Three distinct overall file versions: 2 for OverallFileVersion, 3 for M730 and 4 for
            // MX21. A reader can tell these file families apart only while the three values
            // differ.
            _overallFileVersion = 2;
            _m730overallFileVersion = 3;
            _mx21overallFileVersion = 4;
            _slogVersion = 1;
            _thVersion = 1;
            _mx21thVersion = 1;
            _notesVersion = 1;
            _manifestString = "M730";
            _maxBumpSideSamples = 100;
            _bumpCheckRowsToAverage = 3;
            _bumpCheckMinDelta = 6;
            _spreadsheetDefaultLastColumn = 63;
            _measHistVersion2 = 2;
            _measHistAnyDataVersion = 9999;
            _measHistVersion = 3;
            _firstMetricColumnOffset = 43;
            _agencyApprovalParserVersion = -1808196987;  // random int used for universal serialization unit tests only ** DO NOT CHANGE **
            _m730ISImprovedBatteryVersion = "0.50.9";  // firmware version is 0.52.239
            _measHistLnAvailableVersion = "0.50.240";   // firmware version is 0.52.
            // Traced with these values: 1 bin per dB gives a resolution of 1.0 dB. The span is 125
            // - 20 = 105 dB, giving 105 level bins. Adding the 2 stat bins gives 107 bins, indexed
            // 0 to 106, with the under bin at 0 and the over bin at 106. With 2 bins per dB the
            // same steps give a resolution of 0.5, 210 level bins and an over bin of 211.
            _lnBinsPerdB = 1;
            // The (float) cast makes this a float division. Written as the integer division 1 /
            // _lnBinsPerdB, any value above 1 bin per dB would produce 0.
            _lnBinResolutiondB = (float)1.0 / _lnBinsPerdB;
            _lnLowerdB = 20.0f;
            _lnUpperdB = 125.0f;
            // Must come after both _lnLowerdB and _lnUpperdB are assigned. Moved above them, it
            // would subtract two unset fields and silently store 0.
            _lnSpandB = _lnUpperdB - _lnLowerdB;
            _numStatBins = 2;
            // Multiplies an int by a float and truncates the result. A span that is not a whole
            // number of bins drops its partial bin, for example 2 bins per dB over 104.6 dB gives
            // 209, not 209.2.
            _numLnStatBins = (int)(_lnBinsPerdB * _lnSpandB);
            _lnUnderBin = 0;
            // The last index of the full bin array. The level bins sit between the under bin (0)
            // and this over bin, at indexes 1 through 105 with the current values.
            _lnOverBin = _numLnStatBins + _numStatBins - 1;
            // The Ln percent range runs from 1 to 99, both ends included as values.
            _lnMinPercent = 1.0f;
            _lnMaxPercent = 99.0f;
        }

        public static int NumManifestEntries
        {
            // Every getter in this class carries NoInlining, which tells the JIT to keep it as a
            // real call instead of copying the read into the caller. The value returned is still
            // the const or readonly field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumManifestEntries_;
            }
        }

        public static int MaxStructVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _maxStructVersion;
            }
        }

        public static int MaxDosFilenameLen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MaxDosFilenameLen_;
            }
        }

        /// <summary>
        /// Returns the same constant as DoseChannels, 4.
        /// </summary>
        public static int NumVirtDos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumDosTwas_;
            }
        }

        /// <summary>
        /// Returns the same constant as NumVirtDos, so changing NumDosTwas_ changes both.
        /// </summary>
        public static int DoseChannels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumDosTwas_;
            }
        }

        public static int NumWeightings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumWeigthings_;
            }
        }

        public static int NumDetectors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumDetectors_;
            }
        }

        public static int NumLn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumLn_;
            }
        }

        public static int Num821OctaveBins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Num821OctaveBins_;
            }
        }

        public static int Num821ThirdBins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Num821ThirdBins_;
            }
        }

        /// <summary>
        /// Returns NumOba48Bands_, 48, not a sum of the current band constants.
        /// </summary>
        public static int NumObaAllBins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumOba48Bands_;
            }
        }

        // The following used in the Spartan 821 app.
        public static float OverallUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OverallUpdateTime_;
            }
        }

        /// <summary>
        /// Returns the truncated count worked out from OverallUpdateTime_, 100.
        /// </summary>
        public static int OverallUpdatesPerSec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OverallUpdatesPerSec_;
            }
        }

        // M730, MXD @36, M760
        public static int NumExcd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumExcd_;
            }
        }

        /// <summary>
        /// Returns NumObaBands_, 9. ObaBands returns the same number through the separate ObaBands_
        /// constant.
        /// </summary>
        public static int NumOba
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumObaBands_;
            }
        }

        public static int NumOptionsBanks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return NumOptionsBanks_;
            }
        }

        public static int ProfileGraphPoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ProfileGraphPoints_;
            }
        }

        public static int RangeDataSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return RangeDataSize_;
            }
        }

        // App Constants
        public static int SpreadsheetDefaultLastColumn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _spreadsheetDefaultLastColumn;
            }
        }

        public static float OshaHcCriterionLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OshaHcCriterionLevel_;
            }
        }

        public static string M730ISImprovedBatteryVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _m730ISImprovedBatteryVersion;
            }
        }

        public static string MeasHistLnAvailableVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _measHistLnAvailableVersion;
            }
        }

        #region Serialization

        public static string ManifestString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _manifestString;
            }
        }

        public static int ManifestVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _manifestVersion;
            }
        }

        /// <summary>
        /// Returns 2. The M730 and MX21 variants below return 3 and 4.
        /// </summary>
        public static int OverallFileVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _overallFileVersion; }
        }

        public static int Mx21OverallFileVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mx21overallFileVersion; }
        }

        public static int M730OverallFileVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _m730overallFileVersion; }
        }

        /// <summary>
        /// This takes its value from ObaBands_, which has to stay equal to NumObaBands_.
        /// </summary>
        public static int ObaBands { get; } = ObaBands_;
        
        // Dependent
        public static int DeviceInfoVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceInfoVersion;
            }
        }

        /// <summary>
        /// Returns the older device info version, 1, while DeviceInfoVersion returns 3.
        /// </summary>
        public static int DeviceInfoVersion1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceInfoVersion1;
            }
        }

        public static int SystemSettingsVersion3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _systemSettingsVersion3;
            }
        }

        /// <summary>
        /// The unsuffixed name returns the newer field, 4, not a field named without a version.
        /// </summary>
        public static int SystemSettingsVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _systemSettingsVersion4;
            }
        }

        public static int MeasSettingsVersion2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _measSettingsVersion2;
            }
        }

        /// <summary>
        /// Returns 3, the current measurement settings version. MeasSettingsVersion2 returns 2.
        /// </summary>
        public static int MeasSettingsVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _measSettingsVersion;
            }
        }

        public static int OverallDataVersionV1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _overallDataVersionV1;
            }
        }

        /// <summary>
        /// Returns 2, the current overall data version. OverallDataVersionV1 returns 1.
        /// </summary>
        public static int OverallDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _overallDataVersion; }
        }

        public static int ObaDataVersion1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _obaDataVersion1;
            }
        }

        /// <summary>
        /// Returns 2, the current band data version. ObaDataVersion1 returns 1.
        /// </summary>
        public static int ObaDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _obaDataVersion;
            }
        }

        public static int ExcdDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _excdDataVersion;
            }
        }

        // M730
        public static int LnConfigVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _lnConfigVersion;
            }
        }

        public static int LnDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _lnDataVersion;
            }
        }

        public static int DailyDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dailyDataVersion;
            }
        }

        public static int PrePostCalVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _prePostCalVersion; }
        }

        public static int ProfileDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _profileDataVersion;
            }
        }

        public static int RangeDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _rangeDataVersion;
            }
        }

        public static int DeviceDescVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _deviceDescVersion;
            }
        }

        public static int MaxBumpSideSamples
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _maxBumpSideSamples;
            }
        }

        public static int AgencyApprovalParserVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _agencyApprovalParserVersion; }
        }

        public static int SLogVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _slogVersion;
            }
        }

        public static int THVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _thVersion;
            }
        }

        /// <summary>
        /// The TimeHistoryEntry_t constructor compares a record's file version with this value. On
        /// a match it reads four-byte flag fields and an extra int; otherwise it reads two-byte
        /// flags. The value is 1, the same number THVersion returns.
        /// </summary>
        public static int Mx21THVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _mx21thVersion;
            }
        }

        public static int NotesVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _notesVersion;
            }
        }

        #endregion

        public static int SaxThreshold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SaxThreshold_;
            }
        }

        public static int BumpCheckRowsToAverage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bumpCheckRowsToAverage;
            }
        }

        public static int BumpCheckMinDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bumpCheckMinDelta;
            }
        }

        /// <summary>
        /// Returns 2. MeasHistVersion returns the newer 3.
        /// </summary>
        public static int MeasHistVersionV2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _measHistVersion2;
            }
        }

        public static int MeasHistAnyDataVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _measHistAnyDataVersion; }
        }

        // current software builds this version or higher
        public static int MeasHistVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _measHistVersion;
            }
        }

        // Starts after Sound3rd
        public static uint FirstMetricColumnOffset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _firstMetricColumnOffset;
            }
        }
        
        #region SpartanLnStats

        // SLEP3, TWA3, TND3, TWA5 remain on the fly calculations
        // Non-configurable bins reside on first and/or last bins
        // Calculate bins at record transfer time

        private static readonly int _lnBinsPerdB;
        /// <summary>
        /// Returns 1. Every value in this region below comes from the static constructor's trace
        /// and changes with it.
        /// </summary>
        public static int LnBinsPerdB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnBinsPerdB; }
        }

        private static readonly float _lnBinResolutiondB;
        public static float LnBinResolutiondB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnBinResolutiondB; }
        }

        private static readonly float _lnLowerdB;
        public static float LnLowerdB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnLowerdB; }
        }

        private static readonly float _lnUpperdB;
        public static float LnUpperdB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnUpperdB; }
        }

        private static readonly float _lnSpandB;
        public static float LnSpandB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnSpandB; }
        }

        private static readonly int _numStatBins;
        public static int NumStatBins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numStatBins; }
        }

        private static readonly int  _numLnStatBins;
        /// <summary>
        /// Returns 105 with the current settings: bins per dB times the span, truncated.
        /// </summary>
        public static int NumLnStatBins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numLnStatBins; }
        }

        private static readonly int _lnUnderBin;
        /// <summary>
        /// Always 0, the first index of the full bin array.
        /// </summary>
        public static int LnUnderBin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnUnderBin; }
        }

        private static readonly int _lnOverBin;
        /// <summary>
        /// Returns 106 with the current settings: the level bins plus the stat bins, minus one for
        /// zero-based indexing.
        /// </summary>
        public static int LnOverBin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnOverBin; }
        }

        private static readonly float _lnMinPercent;
        public static float LnMinPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnMinPercent; }
        }

        private static readonly float _lnMaxPercent;
        public static float LnMaxPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _lnMaxPercent; }
        }

        #endregion

        #region Js to C++ Translation
        /// <summary>
        /// Hands out the private dictionary itself as a read-only view. Lookups use the default
        /// string comparer, which is case-sensitive and ordinal, so "dbA" matches but "dBA" does
        /// not.
        /// </summary>
        public static IReadOnlyDictionary<string, string> JavascriptFromMeterTags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _JavascriptFromMeterTags; }
        }

        /// <summary>
        /// A duplicate key in this initializer would throw while the type initializes. That would
        /// make every non-const member of SpartanConstants fail, not just this table. Keys such as
        /// "bpw_size(STP_SDR_A_)" are matched as whole strings. Some tags map to themselves, for
        /// example "Elevation" and "Hrs2XP3". Profile1 through Profile9 map to OBA32 through
        /// OBA8000 in the same order as the band indexes, so Profile3 maps to OBA125, the band at
        /// Oba125Band_ = 2.
        /// </summary>
        private static readonly Dictionary<string, string> _JavascriptFromMeterTags = new Dictionary<string, string>()
        {
            {"SPL", "Lp"},
            {"dBC", "Lcpk"},
            {"EnvelopeTimeNormal", "TEND3"},
            {"AdaptiveThreshold", "Ltrig"},
            {"Threshold", "LtrigFixed"},
            {"TimeConstantNormal", "Tintvl"},
            {"TimeConstantShort", "Tintvl_1sec"},
            {"FwdTimeWeighted", "Twa3"},
            {"dbA", "LApk"},
            {"bpw_size(STP_SDR_A_)", "LApkSDR"},
            {"bpw_size(STP_DR_A_)", "LApkDR"},
            {"dBMax", "LAMax"},
            {"LevelA", "LA"},
            {"LevelC", "LC"},
            {"dBMin", "LAMin"},
            {"Exceedance6", "NDOSEa6"},
            {"Exceedance4", "NDOSEa4"},
            {"Exceedance3", "NDOSEa3"},
            {"Exceedance2", "NDOSEa2"},
            {"Exceedance1", "NDOSEa1"},
            {"Exceedance0", "NDOSEa0"},
            {"CalibrationDone", "CalDone"},
            {"CalibrationPre", "CalPre"},
            {"Calibrate", "Cal"},
            {"Elevation", "Elevation"},
            {"timeOfDay", "SlogTime"},
            {"frequencyRes", "FreqRes"},
            {"SpectrumFlash", "FW_Rev_Num"},
            {"powerOnCount", "Pwr_Cycles"},
            {"twoSecTWA", "TWA_QSR5"},
            {"LevelZ", "LZ"},
            {"Hrs2XP3", "Hrs2XP3"},
            {"Hrs2XP5", "Hrs2XP5"},
            {"Hrs4XP3", "Hrs4XP3"},
            {"Hrs4XP5", "Hrs4XP5"},
            {"HoursLevel", "Hrs"},
            {"HoursRemainingTwa", "Hrs2"},
            {"HoursRemainingSEL", "Hrs3"},
            {"LzFast", "LZfmax"},
            {"LzFastMin", "LZfmin"},
            {"LzSpectrumMin", "LZsmin"},
            {"LzSpectrumMax", "LZsmax"},
            {"bpw_size(Lz_A_)", "LzIMin"},
            {"bpw_size(Lz_I_)", "LzIMax"},
            {"LcFast", "LCfmax"},
            {"LcFastMin", "LCfmin"},
            {"LcSpectrumMin", "LCsmin"},
            {"LcSpectrumMax", "LCsmax"},
            {"LaFast", "LAfmax"},
            {"LaFastMin", "LAfmin"},
            {"LaSpectrumMin", "LAsmin"},
            {"LaSpectrumMax", "LAsmax"},
            {"bpw_size(La_A_)", "LaIMin"},
            {"bpw_size(La_I_)", "LaIMax"},
            {"highestLevelPeak", "LapkMax"},
            {"HighestPeakC", "LcpkMax"},
            {"HighestPeakZ", "LzpkMax"},
            {"Profile1", "OBA32"},
            {"Profile2", "OBA63"},
            {"Profile3", "OBA125"},
            {"Profile4", "OBA250"},
            {"Profile5", "OBA500"},
            {"Profile6", "OBA1000"},
            {"Profile7", "OBA2000"},
            {"Profile8", "OBA4000"},
            {"Profile9", "OBA8000"},
            {"badSampePcnt", "Saturation"},
            {"onTimeCount", "OnTime"},
            {"protocolVersion", "ProtoRevNum"},
            {"ProfileScale", "fp_range"},
            {"FwdTimeWeightedSLEP3", "Twa_SLEP"},
            {"SLEP3Counter", "SLEP_counter"},
            {"dBForceFull", "xcd_remove_fullsec"},
            {"HLCutHigh", "xcd_truncate_threshold" },
            {"HLCutLow", "xcd_truncate_zero" },
            {"HLDTTriggerAmt", "xcd_trigger_adjust" },
            {"HLDuration", "xcd_clamp_duration" },
            {"HLEtfUsage", "xcd_seven_band_etf" },
            {"TrigThreshPreset", "xdcd_trigger_preset" },
            {"SerialNumber", "meter_serial_number" },
            {"DosimeterName", "location_and_name" }
        };

        /// <summary>
        /// Values here are names such as "getSettings", not the command strings declared above, so
        /// the two cannot be swapped for each other.
        /// </summary>
        public static IReadOnlyDictionary<string, string> MeterCommandFromJavascriptTags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _MeterCommandFromJavascriptTags; }
        }

        /// <summary>
        /// Keys are case-sensitive. "motionSensor", "MotionSensorError" and "MotionSensorEnable"
        /// are three separate entries with three different values.
        /// </summary>
        private static readonly Dictionary<string, string> _MeterCommandFromJavascriptTags = new Dictionary<string, string> // tag meterCommand;
        {
            { "metricsAvailable", "getMetricStatus" },
            {"datetime", "getRTCTime" },
            {"linesRecorded", "getCalHistoryNumberAndStored" },
            {"protocolRev", "getProtocolRev" },
            {"elevArr0", "getElevationArray" },
            {"freq1Arr", "getFreqResArray" },
            {"timesPreScale", "getRangeData" },
            {"motionSensor", "getMotionSensor" },
            {"MotionSensorError", "getMotionSensorError"},
            {"MotionSensorEnable", "getMotionSensorEnable"},
            {"externalTrigger", "getExternalTrigger" },
            {"AutomaticTrigger", "getHwRevForAutomaticTrigger" },
            {"serialNumber", "getSerialNumber" },
            {"bumpResponseTest", "getBumpTestData" },
            {"oshaHistory", "getOshaHistory" },
            {"oshaAlarmLevel", "getOshaActionLevel" },
            {"HCPMethod", "getHCPMethod" },
            {"settings", "getSettings" },
            {"agencyResponse", "getAgencyResponse" },
            {"screenBacklightValue", "getScreenBacklightValue" },
            {"DosimeterName", "getLocationName" }
        };

        /// <summary>
        /// Returns the private dictionary as a read-only view. Its values are copied from other
        /// classes' static members when SpartanConstants initializes, so later changes to those
        /// members do not show up here.
        /// </summary>
        public static IReadOnlyDictionary<string, string> TranslatedStringsFromMeterTags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _translatedStringsFromMeterTags; }
        }

        /// <summary>
        /// "DosimeterName" and "badSampePcnt" also appear as keys in JavascriptFromMeterTags. Each
        /// dictionary is separate, so this does not clash, but a key repeated within this one
        /// initializer would throw during type initialization.
        /// </summary>
        private static readonly Dictionary<string, string> _translatedStringsFromMeterTags =
            new Dictionary<string, string>
        {
            {"meterStatusFlag", MeterStatusFlag.meterStatusFlag},
            {"meterStatusString", MeterStatusString.meterStatusString},
            {"IDN", SpartanStrings.idn},
            {"MXD", SpartanStrings.mxd},
            {"MX2", SpartanStrings.mx2},
            {"MX2LQ", SpartanStrings.mx2lq},
            {"DDC", ShareMessages.ddc},
            {"ElvFr", SpartanStrings.elvFr},
            {"ElvTo", SpartanStrings.elvTo},
            {"ElvArr", SpartanStrings.elvArr},
            {"RBW1", SpartanStrings.rbw1},
            {"FrqFr", SpartanStrings.frqFr},
            {"FrqTo", SpartanStrings.frqTo},
            {"FrqArr", SpartanStrings.frqArr},
            {"SPLt", SpartanStrings.Splt},
            {"babbleT", SpartanStrings.babbleT},
            {"Li", SpartanStrings.Li},
            {"SLEP10", SpartanStrings.SLEP10},
            {"TW10", SpartanStrings.TW10},
            {"dB2TW10", SpartanStrings.dB2TW10},
            {"TWT", SpartanStrings.twT},
            {"messageCount", SpartanStrings.numM},
            {"messageTagIndex", SpartanStrings.messageTagIndex},
            {"MF", SpartanStrings.mF},
            {"BF", SpartanStrings.bF},
            {"pM", SpartanStrings.pM},
            {"RG", SpartanStrings.rG},
            {"BU", SpartanStrings.bU},
            {"CPF", SpartanStrings.cpf},
            {"MDC", SpartanStrings.mDC},
            {"UVD", SpartanStrings.uVD},
            {"CalResult", SpartanStrings.calResult},
            {"useTest", SpartanStrings.useTest},
            {"useTestBegins", SpartanStrings.useTestBegins},
            {"useTest.Pass", SpartanStrings.possible},
            {"useTest.Fail", SpartanStrings.impossible},
            {"spectrumFWRev", SpartanStrings.fwRev},
            {"ProtocolRev", SpartanStrings.protocolRev},
            {"calDate", SpartanStrings.cpDat},
            {"badSamPcnt", SpartanStrings.badSam},
            {"oLh", SpartanStrings.oLh},
            {"Pwrups", SpartanStrings.pwrUps},
            {"HrsMeas", SpartanStrings.hrsMeas},
            {"HrsRemE", SpartanStrings.hrsME},
            {"HrsRemT", SpartanStrings.hrsMT},
            {"C2A", SpartanStrings.c2A},
            {"DATE", SpartanStrings.gtTDate},
            {"TIME", SpartanStrings.gtTTime},
            {"Temperature", SpartanStrings.temp},
            {"InternalBattery", SpartanStrings.intBat},
            {"setMeasParamTag", SpartanStrings.setMeasParam},
            {"useThreshold", SpartanStrings.useThres},
            {"useTimeConstant", SpartanStrings.useTintvl},
            {"useTWA", SpartanStrings.useTWA},
            {"PLo", SpartanStrings.pLo},
            {"Triggered", SpartanStrings.trig},
            {"", ""},  // NO VALUE
            {"MeasurementSettings", SpartanStrings.measSet},
            {"SPL3rdOctaveProfile", SpartanStrings.spl3rd},
            {"SPLFast", SpartanStrings.splFast},
            {"FastMaxMin", SpartanStrings.fastMaxMin},
            {"PeakSPL", SpartanStrings.peakSpl},
            {"TWA", SpartanStrings.twa},
            {"QTWA", SpartanStrings.qtwa},
            {"sw", SpartanStrings.sw},
            {"HWrev1", SpartanStrings.hwRev1},
            {"HWrev2", SpartanStrings.hwRev2},
            {"calHistory", SpartanStrings.calHistory},
            {"Powerups", SpartanStrings.pUps},
            {"OnTime", SpartanStrings.onTime},
            {"DoseCode", SpartanStrings.doseCode},
            {"Hc", SpartanStrings.Hc},
            {"hideSummary", SpartanStrings.hideSummary},
            {"lineRec", SpartanStrings.lineRec},
            {"isAou", SpartanStrings.isAou},
            {"Sound1", SpartanStrings.sound1},
            {"Sound2", SpartanStrings.sound2},
            {"StreamFiles", SpartanStrings.sFiles},
            {"connLogging", SpartanStrings.connLog},
            {"CturThres80", SpartanStrings.Csave80},
            {"Centaur", SpartanStrings.centaur},
            {"MetricsStatusFlags", SpartanStrings.metricsStatus},
            {"SoundLEnergyWLevel", SpartanStrings.soundLevel},
            {"SoundPeak", SpartanStrings.soundPeak},
            {"SoundLargeBinEnergy", SpartanStrings.soundLarge},
            {"SoundLMax", SpartanStrings.soundLMax},
            {"SoundLMin", SpartanStrings.soundLMin},
            {"Communication", SpartanStrings.CommunicationDisplay},
            {"Temptric", SpartanStrings.Temptric},
            {"Power", SpartanStrings.Power},
            {"badSampePcnt", SpartanStrings.badSammPcnt},
            {"DatTim", SpartanStrings.DatTim},
            {"eraseLastBadMeasurement", SpartanStrings.EraseLastBadMeasurement},
            { "DosimeterName", SpartanStrings.LocationAndName }
        };

        #endregion
    }

    /// <summary>
    /// Adds nothing to TaldeFen except its own constructor, which sets DefaultOptions.dec_dig to 3
    /// on each new instance.
    /// </summary>
    public class SpartanConvert : TaldeFen
    {
        public SpartanConvert()
        {
            // The TaldeFen base constructor runs before this line, so this overrides any dec_dig
            // value set there. Each SpartanConvert instance sets it again on its own options.
            DefaultOptions.dec_dig = 3;
        }
    }
}
