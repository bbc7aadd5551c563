/*
 * Holds the decoded contents of one Spartan measurement file in fields behind plain get/set
 * properties, which a reader fills, and derives summary values from them. Text assigned through
 * the User, Location, JobDescription and GenInfoNote setters is trimmed or truncated before it
 * reaches the base record. RecalculateModifiedSection walks a slice of the time-history list and
 * accumulates each enabled metric into the modified overall data. It then turns relative
 * timestamps into absolute ones, gathers min and max rows into a JSON object, and, when an overall
 * JSON target is present, writes the modified data into it. RecalculateModifiedSectionFromTimes is
 * the entry point for absolute times; SetLnPercentiles needs the Ln data loaded first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static System.StringComparison;
using System.Threading;

using LDStrings;

using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Base;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.Extensions;
using static BrireTo.SDK.LorvaDex.Core.ReadOnlyConstants;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Stores everything Spartan related, builds files to write to, and assembles the meta
    /// records before writing them.
    /// </summary>
    [Serializable]
    public partial class SpartanRecord : LDRecordBase, ISpartanRecord, ILDRecordWithMetaRecord<SpartanMetaRecord>, ILDRecord
    {

        #region Object references that need to be explicitly disposed
        #endregion
        // provides fast look-up of a metric
        // Adapted from https://stackoverflow.com/questions/46196537/

        #region Private fields

        // Reflection
        public static Dictionary<int, Dictionary<string, Func<ILDRecord, float>>> MetricLookup => LDRecordBase.MetricLookup;

        /// <summary>
        /// Holds whatever dictionary the base class's MetricLookup returned when this type was
        /// initialized, mapping an int key and then a metric name to a function that reads a float
        /// from a record; a later replacement on the base side would not be seen through this
        /// field.
        /// </summary>
        private static readonly Dictionary<int, Dictionary<string, Func<ILDRecord, float>>> _metricLookup = LDRecordBase.MetricLookup;

        private readonly float _undefinedValue = -1000.0f;
        private readonly string _cr = Environment.NewLine;
        /// <summary>
        /// Scale of 0.1 that turns the start and end values in RecalculateModifiedSection into
        /// time-history indexes, with the uint cast dropping fractions (250 and 259 both give index
        /// 25), and the duration step added or removed by the per-sample TWA methods.
        /// </summary>
        private readonly float _invertSampleRate = 1f / 10f;
        private bool _isDisposed = false;

        /// <summary>
        /// A null or empty array makes HasEditBands report false; the constructor starts it empty.
        /// </summary>
        private EditBandInfo[] _editBandArray;
        private MarkerInfo[] _commentArray;

        /// <summary>
        /// Decoded file sections; each is exposed through a matching property that reads and writes
        /// the field directly, so a reader assigns them and other code reads them back unchanged.
        /// </summary>
        private ManifestBlockSpartan_t _fileManifest;

        private SysSettingsSpartan_t _sysSettings;

        private MeasSettingsSpartan_t _measSettings;

        private OverallDataSpartan_t _overallData;

        private int _overallDataVer;

        /// <summary>
        /// Rebuilt in place by RecalculateModifiedSection, which sanitizes and resets its level
        /// fields and detectors, then accumulates the chosen time-history slice into it through ref
        /// arguments.
        /// </summary>
        private ModifiedDataSpartan_t _modOverallData;

        private DailyNoise_t _dailyNoise;

        private ObaData48Bins_t _obaData;

        private ExcdDataSpartan_t _excdData;

        private LnStatConfig _lnStatConfig;

        /// <summary>
        /// Read by SetLnPercentiles: LnCfgIndex selects a configuration and Ln holds the percentile
        /// values as consecutive fixed-size blocks, one per configuration.
        /// </summary>
        private LnDataSpartan_t _lnData;

        private PrePostCalSpartan_v2_t _preCal;

        private PrePostCalSpartan_v2_t _postCal;

        private string _deviceDesc;

        private float[] _profileData;

        private byte[] _rangeData;

        private DeviceInfoSpartan_t _deviceInfo;

        /// <summary>
        /// RecalculateModifiedSection indexes this list by position and takes the first entry's
        /// startTime as the base for every converted timestamp.
        /// </summary>
        private IList<TimeHistoryEntry_t> _timeHistory;

        /// <summary>
        /// FileSize and NumberSessionLogEntries read the count without a null check, so this list
        /// must not be set to null.
        /// </summary>
        private IList<SessionLogEntry_t> _sessionLog;

        private IList<SpartanInterval> _intervals;

        /// <summary>
        /// HasNotes is true for any non-null list, including an empty one.
        /// </summary>
        private IList<string> _notes;

        private IList<SpartanSoundRecord> _soundRecords;

        private IAgencyApprovalInfo _agencyInfo;

        private IList<uint> _options;
        private bool _isOptionsValid;

        /// <summary>
        /// When _fileHadMetaRecord is true, RecalculateModifiedSectionFromTimes subtracts
        /// _metaRec.StartTimeSeconds, so _metaRec must be assigned before that flag is set.
        /// </summary>
        private SpartanMetaRecord _metaRec;
        private bool _fileHadMetaRecord = false;

        private string _localDataFileName;
        private uint _fwDateTime;
        private string _manufacturer;

        /// <summary>
        /// Bit sets that RecalculateModifiedSection reads per metric: a value is accumulated and
        /// reported only when its bit is set in the matching set.
        /// </summary>
        private TimeHistoryMetricFlags _timeHistoryMetricFlags;

        private TimeHistoryMetricFlags_B2 _timeHistoryMetricFlagsB2;
        private TimeHistoryMetricFlags_B3 _timeHistoryMetricFlagsB3;
        private TimeHistoryMetricFlags_B4 _timeHistoryMetricFlagsB4;

        private float? _thPeriod;

        #endregion

        private JArray _thHeaders;

        private JObject _thEditBandAdjustable;
        private JObject _thUnits;

        private float _overloadDuration = 90.0f;
        private bool _usesTimeHistoryPeriodEnum = false;

        private IList<X21MetricMeta> _metricMetaMapping;

        private PreampType _nfPreampType;
        private (float start, float stop) _lnRange;

        /// <summary>
        /// Null until SetLnPercentiles runs.
        /// </summary>
        private float[] _lnPercentiles = null;

        private JObject _measHistJson;
        private JArray _intervalHeaders;
        /// <summary>
        /// When non-null, RecalculateModifiedSection appends one object of min/max rows to it per
        /// call.
        /// </summary>
        private JArray _cellFormat;
        /// <summary>
        /// When non-null, RecalculateModifiedSection writes the modified overall data into this
        /// object; when null that step is skipped.
        /// </summary>
        private JObject _overallFileJson;

        #region Constructors
        /// <summary>
        /// Creates an empty SpartanRecord object. Most interactions require a subsequent call
        /// to programmatically populate it from a .x21 file. See SpartanRecordReader.cs or
        /// any Mainline bulk decoder for examples.
        /// </summary>
        public SpartanRecord(int skipThreshold = 100000)
        {
            // Empty until a reader fills them; notes stay null while the file has none.
            _editBandArray = new EditBandInfo[0];
            _commentArray = new MarkerInfo[0];
            // Starting with empty lists rather than null lets FileSize, NumberSessionLogEntries
            // and NumberTimeHistoryRecords give counts before anything is loaded.
            _timeHistory = new List<TimeHistoryEntry_t>();
            _sessionLog = new List<SessionLogEntry_t>();
            _intervals = new List<SpartanInterval>();
            _soundRecords = new List<SpartanSoundRecord>();
            _options = new List<uint>();
        }


        #region Public properties
        /// <summary>
        /// These properties read and write their backing fields with no validation or copying of
        /// their own.
        /// </summary>
        public ManifestBlockSpartan_t FileManifest { get => _fileManifest; set => _fileManifest = value; }

        public SysSettingsSpartan_t SysSettings { get => _sysSettings; set => _sysSettings = value; }

        public MeasSettingsSpartan_t MeasSettings { get => _measSettings; set => _measSettings = value; }

        public OverallDataSpartan_t OverallData { get => _overallData; set => _overallData = value; }

        public int OverallDataVer { get => _overallDataVer; set => _overallDataVer = value; }

        public ModifiedDataSpartan_t ModOverallData { get => _modOverallData; set => _modOverallData = value; }

        public DailyNoise_t DailyNoise { get => _dailyNoise; set => _dailyNoise = value; }

        public ObaData48Bins_t ObaData { get => _obaData; set => _obaData = value; }

        public ExcdDataSpartan_t ExcdData { get => _excdData; set => _excdData = value; }

        public LnStatConfig LnStatConfig { get => _lnStatConfig; set => _lnStatConfig = value; }

        public LnDataSpartan_t LnData { get => _lnData; set => _lnData = value; }

        public PrePostCalSpartan_v2_t PreCal { get => _preCal; set => _preCal = value; }

        public PrePostCalSpartan_v2_t PostCal { get => _postCal; set => _postCal = value; }

        public string DeviceDesc { get => _deviceDesc; set => _deviceDesc = value; }

        public float[] ProfileData { get => _profileData; set => _profileData = value; }

        public byte[] RangeData { get => _rangeData; set => _rangeData = value; }

        public DeviceInfoSpartan_t DeviceInfo { get => _deviceInfo; set => _deviceInfo = value; }

        public IList<TimeHistoryEntry_t> TimeHistory { get => _timeHistory; set => _timeHistory = value; }

        public IList<SessionLogEntry_t> SessionLog { get => _sessionLog; set => _sessionLog = value; }

        public IList<SpartanInterval> Intervals { get => _intervals; set => _intervals = value; }

        public IList<string> Notes { get => _notes; set => _notes = value; }

        public IList<SpartanSoundRecord> SoundRecords { get => _soundRecords; set => _soundRecords = value; }

        public IAgencyApprovalInfo AgencyInfo { get => _agencyInfo; set => _agencyInfo = value; }

        public IList<uint> Options { get => _options; set => _options = value; }

        public bool IsOptionsValid { get => _isOptionsValid; set => _isOptionsValid = value; }

        public SpartanMetaRecord MetaRec { get => _metaRec; set => _metaRec = value; }

        /// <summary>
        /// The setter is private, so code outside the class changes this value only through
        /// SetFileHadMetaRecordProp.
        /// </summary>
        public bool FileHadMetaRecord { get => _fileHadMetaRecord; private set => _fileHadMetaRecord = value; }

        /// <summary>
        /// Besides setting the flag, logs the runtime type name, the caller name filled in by
        /// CallerMemberName and the new value, e.g. a call from Load with true writes
        /// "[SpartanRecord] Method Load[True] accessed property FileHadMetaRecord".
        /// </summary>
        public void SetFileHadMetaRecordProp(bool state, [CallerMemberName] string callerName = "")
        {
            FileHadMetaRecord = state;
            Debug.WriteLine($"[{GetType().Name}] Method {callerName}[{state}] accessed property FileHadMetaRecord");
        }

        /// <summary>
        /// The null-conditional makes a null array compare as false, so null and empty both mean no
        /// edit bands; the same holds for HasComments.
        /// </summary>
        public bool HasEditBands { get => _editBandArray?.Length > 0; }

        public bool HasComments { get => _commentArray?.Length > 0; }

        public bool HasNotes
        {
            get => Notes != null;
        }

        public string LocalDataFileName { set => _localDataFileName = value; }

        public uint FWDateTime { set => _fwDateTime = value; }

        public string Manufacturer { set => _manufacturer = value; }

        /// <summary>
        /// Only the setter is overridden; reads go to the base getter. Null is stored as null, and
        /// any other value is trimmed at both ends and then truncated with an ellipsis to the
        /// shared maximum length.
        /// </summary>
        public override string User
        {
            set
            {
                // could be large char arrays
                base.User = value;
                // left justify for fixed-width output
                if (base.User != null) base.User = base.User.Trim().TruncateWithEllipsis(MetaRecord.UserLocationJobAndGeneralNoteLength.Max);
            }
        }

        /// <summary>
        /// Unlike User, the value is not trimmed, so leading and trailing spaces survive and count
        /// toward the length limit.
        /// </summary>
        public override string Location
        {
            set
            {
                base.Location = value;
                if (base.Location != null) base.Location = base.Location.TruncateWithEllipsis(MetaRecord.UserLocationJobAndGeneralNoteLength.Max);

            }
        }

        /// <summary>
        /// Same handling as Location: no trimming, only truncation to the shared maximum length.
        /// </summary>
        public override string JobDescription
        {
            set
            {
                base.JobDescription = value;
                // leave any house blends there, but truncate
                // nominal output is:  [hb] for house blend; [] for non
                if (base.JobDescription != null) base.JobDescription = base.JobDescription.TruncateWithEllipsis(MetaRecord.UserLocationJobAndGeneralNoteLength.Max);

            }
        }

        /// <summary>
        /// Null is handed to the base as an empty string, whereas the other three text setters pass
        /// null through unchanged.
        /// </summary>
        public override string GenInfoNote
        {
            set
            {
                base.GenInfoNote = value ?? "";
                if (base.GenInfoNote != null) 
                        base.GenInfoNote = base.GenInfoNote.TruncateWithEllipsis(MetaRecord.UserLocationJobAndGeneralNoteLength.Max);
            }
        }

        #endregion

        /// <summary>
        /// Number of Interval records
        /// </summary>
        /// <remarks>
        /// X21 could log many come from a combination of Profiling Mode settings and
        /// "Log Time" duration, which can be in hours, minutes, or seconds.
        /// </remarks>
        public int NumberSessionLogEntries
        {
            // Uses the LINQ Count() extension, so a null SessionLog throws here, while
            // NumberTimeHistoryRecords returns 0 for a null list.
            get => SessionLog.Count();
        }

        /// <summary>
        /// Overall LAeq
        /// </summary>
        /// <returns></returns>
        [DisplayableMetric]
        public float LAeq { get; }

        /// <summary>
        /// Overall LCeq
        /// </summary>
        [DisplayableMetric]
        public float LCeq { get; }

        /// <summary>
        /// Overall LCPk
        /// </summary>
        [DisplayableMetric]
        public float LCpk { get; }

        [DisplayableMetric]
        public float LZpk { get; }

        [DisplayableMetric]
        public float LAFmax { get; }

        [DisplayableMetric]
        public float Dose { get; }

        /// <summary>
        /// Overall 8 hour exposure level
        /// </summary>
        /// <returns></returns>
        [BrireTo.SDK.LorvaDex.Core.DisplayString("Lex,8H", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float Lex { get; }

        #region Setters for settings (Spartan only)

        public TimeHistoryMetricFlags TimeHistoryMetricFlags { get => _timeHistoryMetricFlags; set => _timeHistoryMetricFlags = value; }

        public TimeHistoryMetricFlags_B2 TimeHistoryMetricFlags_B2 { get => _timeHistoryMetricFlagsB2; set => _timeHistoryMetricFlagsB2 = value; }

        public TimeHistoryMetricFlags_B3 TimeHistoryMetricFlags_B3 { get => _timeHistoryMetricFlagsB3; set => _timeHistoryMetricFlagsB3 = value; }

        public TimeHistoryMetricFlags_B4 TimeHistoryMetricFlags_B4 { get => _timeHistoryMetricFlagsB4; set => _timeHistoryMetricFlagsB4 = value; }

        /// <summary>
        /// Returns 0 when the list is null.
        /// </summary>
        public int NumberTimeHistoryRecords => _timeHistory?.Count ?? 0;

        public float? ThPeriod { get => _thPeriod; set => _thPeriod = value; }

        /// <summary>
        /// Number of Time History measurements actually logged
        /// </summary>
        /// <remarks>
        /// X21 could log many come from a combination of Profiling Mode settings and
        /// "Log Time" duration, which can be in hours, minutes, or seconds.
        /// </remarks>
        public int NumThItems { get; }

        /// <summary>
        /// Estimates the size as a fixed 15936 plus 4096 per block: one base block, one per
        /// session-log entry, one if any max spectrum exists, one if any Leq spectrum exists, and
        /// with OBA profile data one more plus the OBA structure's marshalled size divided by 4096
        /// with the remainder dropped. Example: 3 session entries, a 48-band max spectrum, no Leq
        /// spectrum and no OBA profile give 15936 + 4096 * 5 = 36416.
        /// </summary>
        public override long FileSize => (long)(15936 +
                4096 * (1 + _sessionLog.Count + ((HasMaxSpectrum48 || HasMaxSpectrum12) ? 1 : 0) +
                            (HasLeqSpectrum48 || HasLeqSpectrum12 ? 1 : 0) + +
                            (this.HasOBAProfileData ? 1 + Marshal.SizeOf(_obaData) / 4096 : 0)));

        public override string Metric1Type { get; set; }

        public override float Metric1Level { get; set; }

        public override uint StartTimeSeconds { get; set; }

        public override uint RunTimeSeconds { get; set; }

        public float OverloadDuration { get => _overloadDuration; set => _overloadDuration = value; }

        public bool UsesTimeHistoryPeriodEnum { get => _usesTimeHistoryPeriodEnum; set => _usesTimeHistoryPeriodEnum = value; }

        #endregion

        /// <summary>
        /// Indicates if Time History measurements should be enabled in the Detail Chart and other views
        /// </summary>
        public override bool TmsEnabled => NumThItems > 1;

        public IList<X21MetricMeta> MetricMetaMapping { set => _metricMetaMapping = value; }


        public PreampType NFPreampType { get => _nfPreampType; set => _nfPreampType = value; }

        public (float start, float stop) LnRange { set => _lnRange = value; }

        #region Public methods
        #endregion

        /// <summary>
        /// The override makes no change to chartInfo.
        /// </summary>
        public override void UpdateChartInfo(JObject chartInfo)
        {
        }

        // used by X21Report
        public void UpdateUserFields(string newUser, string newJobDesc, string newLoc, string newNotes)
        {
            // Assigning through the overriding setters gives each value the same trimming or
            // truncation as a direct assignment; the notes text goes to GenInfoNote.
            User = newUser;
            JobDescription = newJobDesc;
            Location = newLoc;
            GenInfoNote = newNotes;
        }

        /// <summary>
        /// Pull the data from the 19 packed Ln array into a 1-19 array. Requires
        /// that Overall data, Exceedance data, and Percentile detector data must
        /// be populated. Assumes all Ln values are the same.
        /// </summary>
        public float[] LnPercentiles { get => _lnPercentiles; protected set => _lnPercentiles = value; }

        /// <summary>
        /// Pull the data from the 19 packed Ln array into a 1-19 array. Requires
        /// that Overall data, Exceedance data, and Percentile detector data must
        /// be populated. Assumes all Ln values are the same.
        /// </summary>
        public void SetLnPercentiles()
        {
            // First picks the position of the first zero in LnCfgIndex and throws
            // InvalidOperationException if there is none; e.g. LnCfgIndex {3, 5, 0, 0} gives block
            // 2. The array allocated here is then replaced by the Take result, which is shorter
            // than LnValuesPerConfig when Ln does not hold a full block at that offset.
            LnPercentiles = new float[LnValuesPerConfig];
            //---------------------------------------
            // Assumes all levels are the same.
            //---------------------------------------
            var block = _lnData.LnCfgIndex.Select((k, i) => new { lCfgIndex = k, index = i })
                .First(lnCfgIndex => lnCfgIndex.lCfgIndex == 0).index;
            // Ln is packed in blocks of 19 per configuration, so the block starts at block * 19.
            // Example: block = 2 reads Ln[38] to Ln[56].
            LnPercentiles = _lnData.Ln.Skip(block * LnValuesPerConfig).Take(LnValuesPerConfig).ToArray();    //  1-19
        }

        /// <summary>
        /// Recalculate the modified overall data section using the tm_start and
        /// tm_stop as long values instead of integer indexes.  Used by the
        /// Spartan Report View where the user can specifiy any time in the Overview
        /// chart as the start and end time.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void RecalculateModifiedSectionFromTimes(long start, long end)
        {
            // With a meta record, absolute times become offsets from its StartTimeSeconds, e.g.
            // 1000100 with a start of 1000000 gives 100. Negative offsets clamp to 0, so a range
            // lying wholly before the start becomes 0 and 0, which RecalculateModifiedSection
            // reads as the whole record.
            long st = _fileHadMetaRecord ? (start - _metaRec.StartTimeSeconds) : start;
            long ed = _fileHadMetaRecord ? (end - _metaRec.StartTimeSeconds) : end;
            RecalculateModifiedSection((int)(st > 0 ? st : 0), (int)(ed > 0 ? ed : 0));
        }

        /// <summary>
        /// If drag zoom is used, use new tm_start and tm_stop to recalculate.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void RecalculateModifiedSection(int start = 0, int end = 0)
        {
            // No sense deleting to re-add - just recycle and clear the necessary sections, assuming most have data 
            var runLength = NumThItems > 0 ? _timeHistory.First().runLength : 1u;       // some files have Meas. Hist set to 0 length 

            // An empty time history leaves the modified data untouched; every later step reads the
            // first entry.
            if (_timeHistory.Count < 1)
                return;
            // Inputs are scaled by 0.1 and truncated to get entry indexes, e.g. start 300 and end
            // 1200 select entries 30 through 119.
            uint iSectionStart = (uint)(start * _invertSampleRate);
            uint iSectionStop = (uint)(end * _invertSampleRate);//this is used to keep the run time accurate based on the start and stop
            //----------------------------------------------------------
            // This means the whole record
            //----------------------------------------------------------
            if ((iSectionStart == 0) && (iSectionStop == 0))
            {
                // Both indexes being zero means no range was given, or both inputs were below 10
                // (start 5 and end 8 both map to 0), so the stop becomes the entry count and the
                // whole list is summed.
                iSectionStop = (uint)_timeHistory.Count;
            }



            // iterate this entire section and sum it all together
            //----------------------------------------------------------
            // Fix min values to set big values to zeroes
            //----------------------------------------------------------
            SanitizeMin(ref _modOverallData.LAeq);
            // Each field is passed by ref, so the change lands in _modOverallData itself; the same
            // holds for the ResetDetector calls on the peak detectors below.
            SanitizeMin(ref _modOverallData.LCeq);
            SanitizeMin(ref _modOverallData.LZeq);
            SanitizeMin(ref _modOverallData.LZ_Pk);
            SanitizeMin(ref _modOverallData.LCPk);
            SanitizeMin(ref _modOverallData.LAFmax);
            SanitizeMin(ref _modOverallData.LAFmin);
            SanitizeMin(ref _modOverallData.LCFmax);
            SanitizeMin(ref _modOverallData.LCFmin);
            SanitizeMin(ref _modOverallData.LZFmax);
            SanitizeMin(ref _modOverallData.LZFmin);
            SanitizeMin(ref _modOverallData.SEF);
            SanitizeMin(ref _modOverallData.DoseRate);
            SanitizeMin(ref _modOverallData.Dose);
            SanitizeMin(ref _modOverallData.Twa);
            SanitizeMin(ref _modOverallData.Ln);
            SanitizeMin(ref _modOverallData.Background);
            SanitizeMin(ref _modOverallData.PSPL);

            //-----------------------------------------------------------------
            // ResetDetector() does a total reset of a detector setting all 
            // fields in the detector to zero and setting the min level to the
            // largest number.
            //-----------------------------------------------------------------
            ResetDetector(ref _modOverallData.LapkMaxDetect);
            ResetDetector(ref _modOverallData.LapkMinDetect);

            ResetDetector(ref _modOverallData.LcpkMaxDetect);
            ResetDetector(ref _modOverallData.LcpkMinDetect);

            ResetDetector(ref _modOverallData.LzpkMaxDetect);
            ResetDetector(ref _modOverallData.LzpkMinDetect);
            //-----------------------------------------------------------------
            // fill in the modified data blocks
            //-----------------------------------------------------------------
            _modOverallData.runTime = 0;
            //-----------------------------------------------------------------

            var sectionEntries = _timeHistory.Skip((int)iSectionStart).Take((int)(iSectionStop - iSectionStart));
            // Skip and Take select the slice; if end maps below start, the uint subtraction wraps,
            // the int cast yields a negative count, Take returns nothing, and runTime stays 0.
            foreach (var entry in sectionEntries)
            {
                // AccumulateLevel gets the entry's value, the run length and the target field by
                // ref. Several bits can feed one target (Ln from the Ln22, LYN22, LYN57 and LYN85
                // bits, Twa from the three resolution bits and TWA_DOSE), so each enabled source
                // reaches that same field.
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LAeq)) AccumulateLevel(entry.LAeq, runLength, TimeHistoryMetricFlags.LAeq, TimeHistoryMetricFlags.LAeq, ref _modOverallData.LAeq);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LZeq)) AccumulateLevel(entry.LZeq, runLength, TimeHistoryMetricFlags.LZeq, TimeHistoryMetricFlags.LZeq, ref _modOverallData.LZeq);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LCeq)) AccumulateLevel(entry.LCeq, runLength, TimeHistoryMetricFlags.LCeq, TimeHistoryMetricFlags.LCeq, ref _modOverallData.LCeq);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.Ln22)) AccumulateLevel(entry.LYN22, runLength, TimeHistoryMetricFlags.Ln22, TimeHistoryMetricFlags.Ln22, ref _modOverallData.Ln);
                if ((this).TimeHistoryMetricFlags_B2.HasFlag(TimeHistoryMetricFlags_B2.LYN57)) AccumulateLevel(entry.LYN57, runLength, TimeHistoryMetricFlags_B2.LYN57, TimeHistoryMetricFlags_B2.LYN57, ref _modOverallData.Ln);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LYN22)) AccumulateLevel(entry.LYN22, runLength, TimeHistoryMetricFlags.LYN22, TimeHistoryMetricFlags.LYN22, ref _modOverallData.Ln);
                if ((this).TimeHistoryMetricFlags_B2.HasFlag(TimeHistoryMetricFlags_B2.LYN57)) AccumulateLevel(entry.LYN57, runLength, TimeHistoryMetricFlags_B2.LYN57, TimeHistoryMetricFlags_B2.LYN57, ref _modOverallData.Ln);
                if ((this).TimeHistoryMetricFlags_B2.HasFlag(TimeHistoryMetricFlags_B2.LYN85)) AccumulateLevel(entry.LYN85, runLength, TimeHistoryMetricFlags_B2.LYN85, TimeHistoryMetricFlags_B2.LYN85, ref _modOverallData.Ln);

                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.HI_RES)) AccumulateLevel(entry.HI_RES, runLength, TimeHistoryMetricFlags_B3.HI_RES, TimeHistoryMetricFlags_B3.HI_RES, ref _modOverallData.Twa);
                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.MED_RES)) AccumulateLevel(entry.MED_RES, runLength, TimeHistoryMetricFlags_B3.MED_RES, TimeHistoryMetricFlags_B3.MED_RES, ref _modOverallData.Twa);
                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.LOW_RES)) AccumulateLevel(entry.LOW_RES, runLength, TimeHistoryMetricFlags_B3.LOW_RES, TimeHistoryMetricFlags_B3.LOW_RES, ref _modOverallData.Twa);

                // The same slow A value goes to both the LAFmax and LAFmin targets, and in the
                // same way LCF, LZF and each peak value go to their max and min targets, so each
                // pair receives identical input per entry.
                if ((this).TimeHistoryMetricFlags_B2.HasFlag(TimeHistoryMetricFlags_B2.LAS)) AccumulateLevel(entry.LAS, runLength, TimeHistoryMetricFlags_B2.LAS, TimeHistoryMetricFlags_B2.LAS, ref _modOverallData.LAFmax);
                if ((this).TimeHistoryMetricFlags_B2.HasFlag(TimeHistoryMetricFlags_B2.LAS)) AccumulateLevel(entry.LAS, runLength, TimeHistoryMetricFlags_B2.LAS, TimeHistoryMetricFlags_B2.LAS, ref _modOverallData.LAFmin);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LCF)) AccumulateLevel(entry.LCF, runLength, TimeHistoryMetricFlags.LCF, TimeHistoryMetricFlags.LCF, ref _modOverallData.LCFmax);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LCF)) AccumulateLevel(entry.LCF, runLength, TimeHistoryMetricFlags.LCF, TimeHistoryMetricFlags.LCF, ref _modOverallData.LCFmin);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LZF)) AccumulateLevel(entry.LZF, runLength, TimeHistoryMetricFlags.LZF, TimeHistoryMetricFlags.LZF, ref _modOverallData.LZFmax);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LZF)) AccumulateLevel(entry.LZF, runLength, TimeHistoryMetricFlags.LZF, TimeHistoryMetricFlags.LZF, ref _modOverallData.LZFmin);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LApk)) AccumulateLevel(entry.LAPK, runLength, TimeHistoryMetricFlags.LApk, TimeHistoryMetricFlags.LApk, ref _modOverallData.LapkMaxDetect.Level);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LApk)) AccumulateLevel(entry.LAPK, runLength, TimeHistoryMetricFlags.LApk, TimeHistoryMetricFlags.LApk, ref _modOverallData.LapkMinDetect.Level);

                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.LCPK)) AccumulateLevel(entry.LCPK, runLength, TimeHistoryMetricFlags_B3.LCPK, TimeHistoryMetricFlags_B3.LCPK, ref _modOverallData.LcpkMaxDetect.Level);
                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.LCPK)) AccumulateLevel(entry.LCPK, runLength, TimeHistoryMetricFlags_B3.LCPK, TimeHistoryMetricFlags_B3.LCPK, ref _modOverallData.LcpkMinDetect.Level);

                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LZpk)) AccumulateLevel(entry.LZPK, runLength, TimeHistoryMetricFlags.LZpk, TimeHistoryMetricFlags.LZpk, ref _modOverallData.LzpkMaxDetect.Level);
                if ((this).TimeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.LZpk)) AccumulateLevel(entry.LZPK, runLength, TimeHistoryMetricFlags.LZpk, TimeHistoryMetricFlags.LZpk, ref _modOverallData.LzpkMinDetect.Level);

                if ((this).TimeHistoryMetricFlags_B4.HasFlag(TimeHistoryMetricFlags_B4.TWA_DOSE)) AccumulateLevel(entry.TWA_DOSE, runLength, TimeHistoryMetricFlags_B4.TWA_DOSE, TimeHistoryMetricFlags_B4.TWA_DOSE, ref _modOverallData.Twa);
                if ((this).TimeHistoryMetricFlags_B4.HasFlag(TimeHistoryMetricFlags_B4.PEL_DOSE)) AccumulateLevel(entry.PEL_DOSE, runLength, TimeHistoryMetricFlags_B4.PEL_DOSE, TimeHistoryMetricFlags_B4.PEL_DOSE, ref _modOverallData.SEF);

                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.BLANKED)) AccumulateLevel(entry.BACKGROUND, runLength, TimeHistoryMetricFlags_B3.BLANKED, TimeHistoryMetricFlags_B3.BLANKED, ref _modOverallData.Background);
                if ((this).TimeHistoryMetricFlags_B3.HasFlag(TimeHistoryMetricFlags_B3.BLANKED)) AccumulateLevel(entry.PSPL, runLength, TimeHistoryMetricFlags_B3.BLANKED, TimeHistoryMetricFlags_B3.BLANKED, ref _modOverallData.PSPL);

                // runTime is the sum of the per-entry run length over the slice, e.g. 90 entries
                // with a run length of 10 give 900.
                _modOverallData.runTime += runLength;
            }

            //--------------------------------------------------------------
            // Convert up time stamps to real time stamps
            //--------------------------------------------------------------
            var firstRunLength = _timeHistory.First().runLength;

            // Keyed by metric name. On a new key, CheckHasData writes the row through InsertMin;
            // InsertMax then leaves it as is, because the same level is not strictly greater.
            var cellFormat = new JObject();

            // Returns early when the bit is clear so neither insert runs; InsertMin and InsertMax
            // test the same bit again on their own.
            void CheckHasData<T>(T flags, T flag, string metric, string time, ref LevelTs_t src, JObject dest) where T : struct, Enum
            {
                if (!flags.HasFlag(flag)) return;
                InsertMin(flags, flag, metric, time, ref src, dest);
                InsertMax(flags, flag, metric, time, ref src, dest);
            }

            // Each block turns a stored offset into an absolute stamp by adding the first entry's
            // startTime, e.g. an offset of 35 on a first start of 1700000000 gives 1700000035, and
            // then adds the metric's row to cellFormat.
            if (HasLAeq)
            {
                _modOverallData.LAeq.timestamp = _timeHistory.First().startTime + _modOverallData.LAeq.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LAeq, StandardMetrics.LAeq, TimeStrings.STRING_20005, ref _modOverallData.LAeq, cellFormat);
            }

            if (HasLZeq)
            {
                _modOverallData.LZeq.timestamp = _timeHistory.First().startTime + _modOverallData.LZeq.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LZeq, StandardMetrics.LZeq, TimeStrings.STRING_20005, ref _modOverallData.LZeq, cellFormat);
            }

            if (HasLCeq)
            {
                _modOverallData.LCeq.timestamp = _timeHistory.First().startTime + _modOverallData.LCeq.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LCeq, StandardMetrics.LCeq, TimeStrings.STRING_20005, ref _modOverallData.LCeq, cellFormat);
            }

            if (HasLnOne100Ms)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
            }

            if (HasLnOne)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
            }

            if (HasLnTwo)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
            }

            if (HasLnThree)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LYN22, StandardMetrics.LYN22, TimeStrings.STRING_20005, ref _modOverallData.Ln, cellFormat);
            }

            if (HasLnFourFiftySeven)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B2, TimeHistoryMetricFlags_B2.LYN57, StandardMetrics.LYN57, TimeStrings.STRING_20005, ref _modOverallData.Ln, cellFormat);
            }

            if (HasLnFive)
            {
                _modOverallData.Ln.timestamp = _timeHistory.First().startTime + _modOverallData.Ln.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B2, TimeHistoryMetricFlags_B2.LYN85, StandardMetrics.LYN85, TimeStrings.STRING_20005, ref _modOverallData.Ln, cellFormat);
            }

            // The slow A max and min rows are gated by the LAS bit in the second flag set, the
            // same bit that fed their accumulation above.
            if (HasLAsmax)
            {
                _modOverallData.LAFmax.timestamp = _timeHistory.First().startTime + _modOverallData.LAFmax.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B2, TimeHistoryMetricFlags_B2.LAS, StandardMetrics.LAFmax, TimeStrings.STRING_20004, ref _modOverallData.LAFmax, cellFormat);
            }

            if (HasLAsmin)
            {
                _modOverallData.LAFmin.timestamp = _timeHistory.First().startTime + _modOverallData.LAFmin.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B2, TimeHistoryMetricFlags_B2.LAS, StandardMetrics.LAFmin, TimeStrings.STRING_20004, ref _modOverallData.LAFmin, cellFormat);
            }

            if (HasLCsmax)
            {
                _modOverallData.LCFmax.timestamp = _timeHistory.First().startTime + _modOverallData.LCFmax.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LCF, StandardMetrics.LCF, TimeStrings.STRING_20004, ref _modOverallData.LCFmax, cellFormat);
            }

            if (HasLCsmin)
            {
                _modOverallData.LCFmin.timestamp = _timeHistory.First().startTime + _modOverallData.LCFmin.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LCF, StandardMetrics.LCFmin, TimeStrings.STRING_20004, ref _modOverallData.LCFmin, cellFormat);
            }

            if (HasLZsmax)
            {
                _modOverallData.LZFmax.timestamp = _timeHistory.First().startTime + _modOverallData.LZFmax.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LZF, StandardMetrics.LZF, TimeStrings.STRING_20004, ref _modOverallData.LZFmax, cellFormat);
            }

            if (HasLZsmin)
            {
                _modOverallData.LZFmin.timestamp = _timeHistory.First().startTime + _modOverallData.LZFmin.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LZF, StandardMetrics.LZFmin, TimeStrings.STRING_20004, ref _modOverallData.LZFmin, cellFormat);
            }

            if (HasLApkMax)
            {
                _modOverallData.LapkMaxDetect.Level.timestamp = _timeHistory.First().startTime + _modOverallData.LapkMaxDetect.Level.timestamp;
                // Max and min detectors share one key, so the second call's level replaces the
                // first whenever they differ: with max 120 and min 80, InsertMin lowers the row to
                // 80; with max 120 and min 130, InsertMax raises it to 130. Only the max
                // detector's timestamp is shifted to absolute time before these calls.
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LApk, StandardMetrics.LApk, TimeStrings.STRING_20004, ref _modOverallData.LapkMaxDetect.Level, cellFormat);
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LApk, StandardMetrics.LApk, TimeStrings.STRING_20004, ref _modOverallData.LapkMinDetect.Level, cellFormat);
            }

            if (HasLCPkMax)
            {
                _modOverallData.LcpkMaxDetect.Level.timestamp = _timeHistory.First().startTime + _modOverallData.LcpkMaxDetect.Level.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B3, TimeHistoryMetricFlags_B3.LCPK, StandardMetrics.LCPk, TimeStrings.STRING_20004, ref _modOverallData.LcpkMaxDetect.Level, cellFormat);
                CheckHasData(TimeHistoryMetricFlags_B3, TimeHistoryMetricFlags_B3.LCPK, StandardMetrics.LCPk, TimeStrings.STRING_20004, ref _modOverallData.LcpkMinDetect.Level, cellFormat);
            }

            if (HasLZPkMax)
            {
                _modOverallData.LzpkMaxDetect.Level.timestamp = _timeHistory.First().startTime + _modOverallData.LzpkMaxDetect.Level.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LZpk, StandardMetrics.LZpk, TimeStrings.STRING_20004, ref _modOverallData.LzpkMaxDetect.Level, cellFormat);
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.LZpk, StandardMetrics.LZpk, TimeStrings.STRING_20004, ref _modOverallData.LzpkMinDetect.Level, cellFormat);
            }

            if (HasQHeight)
            {
                _modOverallData.PSPL.timestamp = _timeHistory.First().startTime + _modOverallData.PSPL.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B3, TimeHistoryMetricFlags_B3.BLANKED, StandardMetrics.PSPL, TimeStrings.STRING_20004, ref _modOverallData.PSPL, cellFormat);
            }

            if (HasDose)
            {
                _modOverallData.Dose.timestamp = _timeHistory.First().startTime + _modOverallData.Dose.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B4, TimeHistoryMetricFlags_B4.PEL_DOSE, StandardMetrics.Dose, TimeStrings.STRING_20004, ref _modOverallData.Dose, cellFormat);
            }

            if (HasDoseRate)
            {
                _modOverallData.DoseRate.timestamp = _timeHistory.First().startTime + _modOverallData.DoseRate.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B3, TimeHistoryMetricFlags_B3.BLANKED, StandardMetrics.DoseRate, TimeStrings.STRING_20004, ref _modOverallData.DoseRate, cellFormat);
            }

            if (HasTwa)
            {
                _modOverallData.Twa.timestamp = _timeHistory.First().startTime + _modOverallData.Twa.timestamp;
                CheckHasData(TimeHistoryMetricFlags_B4, TimeHistoryMetricFlags_B4.TWA_DOSE, StandardMetrics.Twa, TimeStrings.STRING_20005, ref _modOverallData.Twa, cellFormat);
            }

            if (HasSEF)
            {
                _modOverallData.SEF.timestamp = _timeHistory.First().startTime + _modOverallData.SEF.timestamp;
                CheckHasData(TimeHistoryMetricFlags, TimeHistoryMetricFlags.SEF, StandardMetrics.SEF, TimeStrings.STRING_20004, ref _modOverallData.SEF, cellFormat);
            }

            // The stop stamp is StartTimeSeconds plus the first entry's run length, formatted with
            // the invariant culture so month names do not depend on the machine's locale, and
            // followed by the time-zone value in brackets.
            if (_cellFormat != null)
            {
                cellFormat["tm_stop"] = GetLocalDateTime(EPOCH, StartTimeSeconds + firstRunLength, OverallData.TimeZone).ToString("d-MMM-yy HH:mm:ss.ff K",
                     System.Globalization.CultureInfo.InvariantCulture) + $"[{OverallData.TimeZone}]";
                _cellFormat.Add(cellFormat);
            }

            // A JTokenWriter built over an existing container writes into that container, so the
            // modified overall data ends up inside _overallFileJson; Close finishes the writer.
            JTokenWriter jw = null;
            if (_overallFileJson != null)
            {
                jw = new JTokenWriter(_overallFileJson);
                jw.Formatting = Formatting.None;

                // With several sessions the duration is the session log's total between start and
                // end as passed in, before any index scaling; otherwise it is the meta record's
                // run time, so _metaRec must be set whenever _overallFileJson is.
                var duration = this.HasMultipleSessions
                    ? SessionLog.GetSessionLogTotalDuration(start: start, stop: end)
                    : _metaRec.RunTimeSeconds;

                ParseOverallDataV2.WriteModOverallDataV2(jw, _modOverallData, _metaRec.RunTimeSeconds, this, duration);

                jw.Close();
            }
        }

        /// <summary>
        /// FillCommentsArray() builds and array of JData objects to be used by the RTFContent class for easy display
        /// </summary>
        protected void FillCommentsArray()
        {
            // Writes the managed thread id to the debug output.
            Debug.WriteLine("Current Thread: " + Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Keeps the lower level for a metric key. Levels within 0.01 of zero are stored as 0, e.g.
        /// -0.004 becomes 0. A new key gets the level and a time string from GetLocalDateTime
        /// formatted with the given pattern; an existing row is replaced, level and time together,
        /// only when the new level is strictly lower, so a tie keeps the earlier time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertMin<T>(T flags, T flag, string metric, string time, ref LevelTs_t src, JObject dest) where T : struct, Enum
        {
            JToken existing;
            if (!flags.HasFlag(flag)) return;

            var level = src.level;

            // Fixes negative zero, e.g. "-0.0"
            if (Math.Abs(src.level) < 0.01f)
                level = 0;

            var timestamp = src.timestamp;

            if (dest.TryGetValue(metric, out existing))
            {
                if (level < (float)existing[StringLookup[StringResources.Level]])
                {
                    existing[StringLookup[StringResources.Level]] = level;
                    existing[StringLookup[StringResources.TimeOfOccurrence]] = GetLocalDateTime(EPOCH, timestamp, OverallData.TimeZone).ToString(time);
                }
            }
            else
            {
                dest[metric] = new JObject
                {
                    [StringLookup[StringResources.Level]] = level,
                    [StringLookup[StringResources.TimeOfOccurrence]] = GetLocalDateTime(EPOCH, timestamp, OverallData.TimeZone).ToString(time)
                };
            }
        }


        /// <summary>
        /// Mirror of InsertMin: an existing row is replaced only when the new level is strictly
        /// greater, and a new key is written as is, with the same treatment of levels near zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertMax<T>(T flags, T flag, string metric, string time, ref LevelTs_t src, JObject dest) where T : struct, Enum
        {
            JToken existing;
            if (!flags.HasFlag(flag)) return;

            var level = src.level;

            // Fixes negative zero, e.g. "-0.0"
            if (Math.Abs(src.level) < 0.01f)
                level = 0;

            var timestamp = src.timestamp;

            if (dest.TryGetValue(metric, out existing))
            {
                if (level > (float)existing[StringLookup[StringResources.Level]])
                {
                    existing[StringLookup[StringResources.Level]] = level;
                    existing[StringLookup[StringResources.TimeOfOccurrence]] = GetLocalDateTime(EPOCH, timestamp, OverallData.TimeZone).ToString(time);
                }
            }
            else
            {
                dest[metric] = new JObject
                {
                    [StringLookup[StringResources.Level]] = level,
                    [StringLookup[StringResources.TimeOfOccurrence]] = GetLocalDateTime(EPOCH, timestamp, OverallData.TimeZone).ToString(time)
                };
            }
        }

        /// <summary>
        /// Writes the preamp type's string form to the debug output and changes no state.
        /// </summary>
        public override void SetPreampName()
        {
            Debug.WriteLine($"{NFPreampType}");
        }

        #region Unused Methods
        /// <summary>
        /// Remove samples from the Twa object
        /// </summary>
        /// <param name="level"></param>
        /// <param name="pTwa"></param>
        /// <param name="Threshold"></param>
        /// <param name="ExchangeRate"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void removeTwaSample(float level, ref Twa_t pTwa, float Threshold, int ExchangeRate)
        {
            // Duration shrinks by 0.1 before the threshold test, so samples below the threshold
            // still reduce it. At or above the threshold the amount removed is 10^(level/10) *
            // sampleTime * 2^((level - 90) / ExchangeRate); with level 90 and sampleTime 0.1 that
            // is 1e8 * 1 = 1e8.
            pTwa.Duration -= _invertSampleRate;
            pTwa.ExchangeRate = ExchangeRate;

            if (level < Threshold) return;
            var samples = (float)(Math.Pow(10.0, (level / 10.0)) * pTwa.sampleTime);

            var test = samples * (float)Math.Pow(2.0, (level - 90.0) / pTwa.ExchangeRate);

            pTwa.AccDose -= test;
            pTwa.HasData = true;
        }
        /// <summary>
        /// Add samples to the Twa object
        /// </summary>
        /// <param name="level"></param>
        /// <param name="pTwa"></param>
        /// <param name="Threshold"></param>
        /// <param name="ExchangeRate"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void addTwaSample(float level, ref Twa_t pTwa, float Threshold, int ExchangeRate)
        {
            // Duration grows by 0.1 before the threshold test, so samples below the threshold add
            // time but no dose; HasData is set only by a sample at or above the threshold.
            pTwa.Duration += _invertSampleRate;
            pTwa.ExchangeRate = ExchangeRate;

            if (level < Threshold) return;

            pTwa.AccDose += dose(level, pTwa.ExchangeRate);
            pTwa.HasData = true;
        }

        /// <summary>
        /// This accumuates dose with a given period. Period should be a multiple of
        /// _invertSampleRate.  Probably a time period of 1 second. Does not adjust
        /// for other time periods.
        ///
        /// </summary>
        /// <param name="level"></param>
        /// <param name="pTwa"></param>
        /// <param name="Threshold"></param>
        /// <param name="ExchangeRate"></param>
        /// <param name="period"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void addTwaSampleAccum(float level, ref Twa_t pTwa, float Threshold, int ExchangeRate, float period = 1)
        {
            // Same as addTwaSample except that Duration grows by the given period, e.g. three
            // calls with the default add 3.
            pTwa.Duration += period;
            pTwa.ExchangeRate = ExchangeRate;

            if (level < Threshold) return;

            pTwa.AccDose += dose(level, pTwa.ExchangeRate);
            pTwa.HasData = true;
        }
        #endregion

        /// <summary>
        /// The body is empty and does not call the base class's Dispose(bool).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override protected void Dispose(bool disposing)
        {
        }
        #endregion

        /// <summary>
        /// The timestamp of a time-history entry in seconds; 0 for an entry the record does not
        /// hold.
        /// </summary>
        public override long GetTimeHistoryTimestamp(int entryNum)
        {
            // Null and both bounds are checked before indexing, so -1 or Count returns 0, the same
            // as an entry whose timestamp is 0.
            return _timeHistory != null && entryNum >= 0 && entryNum < _timeHistory.Count ? _timeHistory[entryNum].Timestamp : 0;
        }
    }
}
