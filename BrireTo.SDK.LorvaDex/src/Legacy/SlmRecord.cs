/*
 * Defines a serializable, disposable record type that holds one measurement's data as a large set
 * of typed private fields, public properties and a few public fields, with field types covering
 * settings, calibration, spectra, time history and rt60 data. A single static table is shared by
 * every instance and exposed through MetricLookup. It maps an instrument mode and a metric name to
 * a function that reads that metric from any ILDRecord. Leq keeps its value both in its own field
 * and in the base record, and EndTime round-trips through _endTime. GetTimeHistoryTimestamp passes
 * the lookup to whatever THMngr holds. Several public properties are auto properties whose hidden
 * stores are separate from similarly named private fields, so a write to one is not seen through
 * the other.
 */
using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Archive;
using BrireTo.SDK.LorvaDex.Base;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Marked [Serializable], so binary serialization walks every instance field, private ones
    /// included; adding a field of a non-serializable type breaks that path.
    /// </summary>
    [Serializable]
    public partial class SlmRecord : LDRecordBase, ISlmRecord, ILDRecordWithMetaRecord<MetaDataRecord>, ILDRecord, IArchive
    {
        #region fields

        /// <summary>
        /// Readonly, so it can be set only during construction.
        /// </summary>
        private readonly float _invertSampleRate;

        /// <summary>
        /// The Intervals and Events properties are auto properties with their own hidden stores, so
        /// a list assigned to either property does not appear in these fields, and a list assigned
        /// to these fields does not appear in the properties.
        /// </summary>
        private IList<IntervalInfo> _intervals;
        private IList<EventInfo> _events;

        /// <summary>
        /// The MeasProperties, UserProperties and SysProperties auto properties keep their own
        /// hidden stores, so these three fields and those properties do not mirror each other.
        /// </summary>
        private MeasControls_t _measProps;
        private UserPreferences_t _userProps;
        private SystemSettings_t _sysProps;

        private CalHistory_t _oldCalData;
        private DailyNoise_t _dailyNoise;
        private Overload_t _overLoads;
        private Gps_t _gpsData;

        private SpectraInfo_t _fullOctaveSpectra;
        private SpectraInfo_t _thirdOctaveSpectra;
        private SlmLnInfo_t _lnInfo;

        private DoseCriteria_t[] _dose;

        /// <summary>
        /// Jagged array: each row is a separate array that can differ in length or be null, so both
        /// indexes need their own bounds check.
        /// </summary>
        private CalData2_t[][] _calData;
        private CalHistory2_t _calHistory;
        private CalCheckHistory_t _calCheckHistory;
        private WeatherData_t _weather;
        private EnvPreampInfo_t _envPreampInfo;
        private EnvPreampData_t _envPreampData;
        /// <summary>
        /// THMngr and SessionLog are auto properties with their own stores. GetTimeHistoryTimestamp
        /// reads THMngr, not this field, so assigning _thManager alone has no effect on that
        /// method.
        /// </summary>
        private TimeHistoryManager _thManager;
        private SessionLog _sessionLog;
        /// <summary>
        /// FftOverall and FftHistory are auto properties with their own stores, separate from _fft
        /// and _fftHistory.
        /// </summary>
        private MeasureFft _fft;
        private IList<MeasureFft> _fftHistory;

        /// <summary>
        /// The P1 property is an auto property with its own store, separate from this field.
        /// </summary>
        private Partition _p1;

        private slm2 _anyData;

        private SystemMetrics_t _systemMetrics;
        private IList<EventTriggerConfig_t> _eventTriggers;

        private Rt60Calculator _rt60Evaluator;

        /// <summary>
        /// TimeHistOptions is a get-only auto property with its own store, so it does not return
        /// this field.
        /// </summary>
        private TimeHistoryOptions _timeHistoryOptions;

        #region IDisposable Support

        /// <summary>
        /// Guards against disposing twice.
        /// </summary>
        private bool _isDisposed;

        #endregion

        #endregion

        #region properties

        public int MeasPropsVersion
        {
            // NoInlining keeps this accessor a separate call frame at run time, so the JIT never
            // folds it into its callers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int MeasPropsStructSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public MeasControls_t MeasProperties
        {
            // Auto property with its own hidden store, apart from the _measProps field. NoInlining
            // applies only to the get accessor; the auto-implemented set accessor carries no such
            // flag, and UserProperties and SysProperties below follow the same pattern.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int UserPropsVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int UserPropsStructSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public UserPreferences_t UserProperties
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int SysPropsVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int SysPropsStructSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public SystemSettings_t SysProperties
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public SystemMetrics_t SystemMetrics
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Overrides the base start time with its own store.
        /// </summary>
        public override uint StartTimeSeconds { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// Auto property with its own hidden store that neither reads nor writes the long
        /// _startTime field. It is also independent of StartTimeSeconds, so whoever sets one must
        /// set the other if they are to agree.
        /// </summary>
        public long StartTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Overrides with its own store, as StartTimeSeconds does, so a read or write through a
        /// base-typed reference is dispatched here rather than to the base store.
        /// </summary>
        public override uint RunTimeSeconds { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// Float auto property, independent of the uint RunTimeSeconds and of the _runTime field;
        /// setting any one of the three leaves the others unchanged.
        /// </summary>
        public float RunTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }


        /// <summary>
        /// LastModifiedTime, FileSize, Metric1Type and Metric1Level are overrides backed by their
        /// own stores, so virtual calls made through a base-typed reference land here.
        /// </summary>
        public override long LastModifiedTime { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        public override long FileSize { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        public override string Metric1Type { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        public override float Metric1Level { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; set; }

        /// <summary>
        /// Has only a set accessor, so the value cannot be read back through this property; the
        /// same holds for every property below that declares only set.
        /// </summary>
        public string LdbinFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public string OverallTitle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }


        public string SetupName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string[] MarkerNames
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }


        public RmsWeightId FrequencyWeighting
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public PeakWeightId PeakWeighting
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public DetectorId Detector
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WeightingNdx RmsWeightIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WeightingNdx PeakWeightIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public DetectorNdx DetectorIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WeightingNdx ObaWeightIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int SerialNum
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int CurDose
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int NumberMeasurements
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Value is in tenths of a decibel: 940 means 94.0 dB.
        /// </summary>
        public int CalibrationLevelTenthsDB
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public TimeHistoryPeriod SamplePeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public IntegrationMethod Integration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public ObaBandwidth ObaBandWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int ObaMaxSpectra
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Language
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int DecimalFormat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int DateFormat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int TaktMetricEnable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public RandomCorrection RICorrection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int AudioCompression
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] LnValues
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float SplTrig1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float SplTrig2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float PeakTrig1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float PeakTrig2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float PeakTrig3
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Trig1Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Trig2Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Peak1Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Peak2Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Peak3Duration
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Trig1Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Trig2Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Peak1Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Peak2Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Peak3Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int SlmGain
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float PauseTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Declared without override, so it hides the base Leq rather than replacing it. The setter
        /// writes _leq and then base.Leq, so both hold the same value after a write through
        /// SlmRecord. A write through a base-typed reference reaches only the base store, and this
        /// getter still returns the earlier _leq. NoInlining is on the setter alone.
        /// </summary>
        [DisplayableMetric]
        public float Leq
        {
            get => _leq;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _leq = value; base.Leq = value; }
        }

        [DisplayString("Lmax", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float Max
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        [DisplayString("Lpk", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float Peak
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        [DisplayString("Lmin", DisplayStringType.DisplayString)]
        [DisplayableMetric]
        public float Min
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        [DisplayableMetric]
        public float LCeq
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        [DisplayableMetric]
        public float LAeq
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float SEA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float LTm5
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float LwIeq
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Lweq
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float CminusA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Wimplminusleq
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float EveningPenalty
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float NightPenalty
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool MeasSnapShotEnable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool EnableExceedAudioSnapshot
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint MeasSnapShotPeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint MeasurementPeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint DayTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint EveningTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint NightTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint ExcSnapShotPeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint SnapShotPreTrig
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public UnitConversion UnitsSystem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int GPSControl
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint ExcdTHCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint ExcdTHPreCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int ExcdTHSpectra
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public TimeHistoryPeriod ExcdTHPeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public PreampType NFPreampType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int NFWeighting
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int MeasSpectralLn
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int NumOBA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int[,] SpectralLns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// The getter and setter both go through _endTime, so a value written here reads back
        /// unchanged. Unlike StartTime, it is not an auto property.
        /// </summary>
        public long EndTime
        {
            get => _endTime;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _endTime = value; }
        }

        public long PeakMaxTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public long MaxTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public long MinTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int FirstStatisticsRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public CalHistory_t OldCalData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public DailyNoise_t DailyNoise
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Overload_t OverLoads
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Gps_t GPSData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public SpectraInfo_t FullOctaveSpectra
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public SpectraInfo_t ThirdOctaveSpectra
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Holds null after the parameterless constructor, since nothing assigns it there.
        /// GetTimeHistoryTimestamp handles that case by returning 0.
        /// </summary>
        public TimeHistoryManager THMngr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public SessionLog SessionLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Holds whatever list is assigned and is null after the parameterless constructor, so
        /// callers must check before enumerating it; Events below behaves the same way.
        /// </summary>
        public IList<IntervalInfo> Intervals
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public IList<EventInfo> Events
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public IList<EventTriggerConfig_t> EventTriggers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public DoseCriteria_t[] Dose
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] TWA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] FullOctaveReferenceSpectra1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] FullOctaveReferenceSpectra2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] FullOctaveReferenceSpectra3
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] FullOctaveReferenceSpectra4
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] ThirdOctaveReferenceSpectra1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] ThirdOctaveReferenceSpectra2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] ThirdOctaveReferenceSpectra3
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float[] ThirdOctaveReferenceSpectra4
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string FullOctaveReferenceSpectra1Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string FullOctaveReferenceSpectra2Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string FullOctaveReferenceSpectra3Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string FullOctaveReferenceSpectra4Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ThirdOctaveReferenceSpectra1Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ThirdOctaveReferenceSpectra2Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ThirdOctaveReferenceSpectra3Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ThirdOctaveReferenceSpectra4Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public CalHistory2_t CalHistory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public CalCheckHistory_t CalCheckHistory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public CalData2_t[][] CalData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WeatherData_t Weather
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public EnvPreampInfo_t EnvPreampInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public EnvPreampData_t EnvPreampData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WeatherEnable WeatherOption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public WindDirection WindDirection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }


        public int WindPause
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float WindScale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float WindThreshold
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float WindExcdLevel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float WindHysteresis
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float ADC1Scale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float ADC1Offset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float ADC2Scale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float ADC2Offset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string WindUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ADC1Units
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ADC1Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ADC2Units
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public string ADC2Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public InstrumentMode Mode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int ExitTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Frequency LoBand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Frequency HiBand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60NoiseType Rt60NoiseType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Rt60Attenuation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60Method Rt60TriggerMethod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Frequency Rt60TriggerSource
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float Rt60TriggerLevel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60Bandwidth Rt60Bandwidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Rt60BuildTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60RunTime Rt60RunTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Rt60RunCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60SamplePeriod Rt60SamplePeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Rt60SaveAverage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int Rt60SaveAll
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60NoiseType RtaNoiseType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public float RtaAttenuation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Rt60Bandwidth RtaBandwidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int RtaL1Range
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int RtaL2Range
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int RtaB2Range
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public Partition P1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public FftWindow FftWindow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftFrequencySpan FftFreqSpan
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftLines FftLines
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftRunMode FftRunMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Null after the parameterless constructor, as is FftHistory below, since neither auto
        /// property has an initializer.
        /// </summary>
        public MeasureFft FftOverall
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public IList<MeasureFft> FftHistory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public uint RunTimer
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int MeasHistEnabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint MeasCounts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public ObaRange ObaRange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public HeaterState VaisalaHeaterState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint VaisalaHeaterEnaTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public uint VaisalaHeaterDisTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftTonalityStandard FftTonality
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftToneSeekDelta ToneSeekDelta
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public FftRegressionRange RegressionRange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool TimeHistoryTruncated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public bool EventTimeHistoryTruncated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Public fields rather than properties, so reads and writes bypass any accessor logic and
        /// raise no notifications.
        /// </summary>
        public int MeasAlertTriggerSource;
        public float MeasAlertTriggerLevel;

        bool _xducerEnable;

        public bool XducerEnable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        int _xducerUnits;

        public int XducerUnits
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Public fields, like the trigger fields above, written and read with no accessor in
        /// between.
        /// </summary>
        public string XducerUnitsCustom;
        public float XducerSensitivity;
        public float VoltageCalibration;
        public float RangeCalibration;
        public float ObaLowRangeCalibration;
        public float GainCalibration;

        /// <summary>
        /// Readonly, so it is fixed once the constructor finishes.
        /// </summary>
        internal readonly int _maxMicInfoIndex;

        /// <summary>
        /// The rectangular arrays are public and mutable, so any holder of the record can change
        /// them in place.
        /// </summary>
        public float[,] whole_octave_info;
        public float[,] third_octave_info;

        /// <summary>
        /// One static table shared by every SlmRecord. It maps an instrument mode and a metric name
        /// to a function that reads that metric from any ILDRecord. Only
        /// InstrumentMode.TakeMeasurement has an entry, and its only key is "Leq". Indexing with
        /// another mode or name throws KeyNotFoundException, so callers should use TryGetValue.
        /// </summary>
        static readonly Dictionary<InstrumentMode, Dictionary<String, Func<ILDRecord, float>>> _metricLookup =
            new Dictionary<InstrumentMode, Dictionary<string, Func<ILDRecord, float>>>
            {
                {
                    InstrumentMode.TakeMeasurement, new Dictionary<string, Func<ILDRecord, float>>
                    {
                        { "Leq", record => record.Leq }
                    }
                }
            };

        /// <summary>
        /// Returns the shared dictionary itself, not a copy, so a change made through it is seen by
        /// every record. Dictionary is not safe for concurrent writers, so add entries before any
        /// threads read it.
        /// </summary>
        public static Dictionary<InstrumentMode, Dictionary<String, Func<ILDRecord, float>>> MetricLookup
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _metricLookup; }
        }

        public slm2 AnyData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Get-only auto property, so it can be assigned only in a constructor.
        /// </summary>
        public TimeHistoryOptions TimeHistOptions { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public int GustDirectionColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        public int WindDirectionColumn
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        int _gustDirectionColumn;
        int _windDirectionColumn;
        MarineMammalsSummaryData _marineMammalsSummary;

        /// <summary>
        /// Auto property with its own store, separate from the _marineMammalsSummary field declared
        /// just above.
        /// </summary>
        public MarineMammalsSummaryData MarineMammalsSummary
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Starts as an empty list, never null, on every instance.
        /// </summary>
        List<MarineMammalsData> _marineMammalsResults =
            new List<MarineMammalsData>();

        public List<MarineMammalsData> MarineMammalsResults
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Get-only auto property with its own backing store, separate from the _overallLns field
        /// declared below.
        /// </summary>
        public float[] OverallLns { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Fixed length of Globals.LN_SIZE, set once here; readonly stops the array from being
        /// swapped, but its elements can still be written.
        /// </summary>
        readonly float[] _overallLns = new float[Globals.LN_SIZE];

        /// <summary>
        /// MetaRec below is a get-only auto property with its own store, so it never returns this
        /// field.
        /// </summary>
        MetaDataRecord _metaRec;

        /// <summary>
        /// Get-only auto property, so it can be assigned only in a constructor.
        /// </summary>
        public MetaDataRecord MetaRec { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Get-only auto override with no setter, so its value can come only from a constructor of
        /// this class. It is false after the parameterless constructor, which assigns nothing.
        /// </summary>
        public override bool TmsEnabled { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        IAgencyApprovalInfo _agencyInfo;

        public IAgencyApprovalInfo AgencyInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        LnStatConfig _lnStatConfig;

        /// <summary>
        /// Auto property with its own store, separate from the _lnStatConfig field above.
        /// </summary>
        public LnStatConfig LnStatConfig
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public SlmLnInfo_t LnInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        LnStatTable_t _lnStats;

        public LnStatTable_t LnStats
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        LnStatTable_t[] _obaSpectraLn;

        public LnStatTable_t[] ObaSpectraLn
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Runs once per AppDomain, before the first use of the type, after the _metricLookup
        /// initializer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static SlmRecord()
        {
        }

        /// <summary>
        /// Field initializers run before this empty body, so _overallLns already holds
        /// Globals.LN_SIZE zeros and _marineMammalsResults is an empty list. The readonly
        /// _invertSampleRate and _maxMicInfoIndex stay 0. The get-only OverallLns, MetaRec and
        /// TimeHistOptions stay null, because nothing here assigns them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SlmRecord()
        {
        }

        #endregion

        #region eas calib

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitCalHistoryData()
        {
        }

        /// <summary>
        /// scale and diff are ref parameters that carry the outputs back to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetEACalCheck(CalData2_t calData, float stdLevel, ref float scale, ref float diff)
        {
        }

        #endregion

        #region UpdateSelectedChartInfo methods

        /// <summary>
        /// Not meant to be used on old types of records. Please override in newer records.
        /// </summary>
        /// <param name="chartInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void UpdateChartInfo(JObject chartInfo)
        {
        }

        #endregion

        #region rt60 methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateDecaysPerPositionWithMetaData()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateDecaysWithMetaData()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Rt60CalcData(ISlmRecord rec, int posIndex)
        {
        }

        /// <summary>
        /// Instance fields shared by the rt60 helpers, so concurrent slope or decay calculations on
        /// the same record would overwrite each other's values.
        /// </summary>
        int
            _slopeStart,
            _slopeEnd,
            _slopeCount;

        /// <summary>
        /// Results come back through the ref parameters edt_indices and rt60_data; rt60_method is a
        /// plain int, not the Rt60Method enum used elsewhere.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void rt60_calc_slopes(float[] data, Rt60DataLimits_t decay_indices, ref DataLimitsEDT_t edt_indices, int rt60_method, ref Rt60Data_t rt60_data)
        {
        }

        /// <summary>
        /// Instance fields shared across decay-time calculations, like the slope fields above.
        /// </summary>
        int
            _decayStart,
            _decayEnd,
            _decayCount;

        /// <summary>
        /// rt60_data is passed by ref, so the method can replace the caller's value, while
        /// sample_period and rt60_method are plain inputs. As in rt60_calc_slopes, rt60_method is
        /// an int rather than the Rt60Method enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void rt60_calc_decay_times(float sample_period, int rt60_method, ref Rt60Data_t rt60_data)
        {
        }

        /// <summary>
        /// rt60_data is passed by value, while quality_indicator is a ref parameter and carries the
        /// result back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void calc_std_deviations(int bandwidth_id, int band, Rt60Method method, MeasureRt60 t2, Rt60Data_t rt60_data, ref RT60_QI_t quality_indicator)
        {
        }

        /// <summary>
        /// The result comes back through quality_indicator; data and limits are only inputs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CalcQualityIndicators(float[] data, Rt60DataLimits_t limits, Rt60Data_t rt60_data, ref RT60_QI_t quality_indicator)
        {
        }

        #endregion

        /// <summary>
        /// The record to work on arrives as a parameter, so this instance method can be pointed at
        /// any SlmRecord, including one other than this.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EventLeqTable(SlmRecord rec)
        {
        }

        #region InitializeModifiedSlmRecord

        /// <summary>
        /// The source is typed as ISlmRecord, so any implementation of that interface can be
        /// passed, not only a SlmRecord.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitModifiedSlmRecord(ISlmRecord orgRec)
        {
        }

        #endregion

        /// <summary>
        /// Backing store for StartTime, a long kept separately from the uint StartTimeSeconds.
        /// </summary>
        long _startTime;
        /// <summary>
        /// Backing store for RunTime, a float kept separately from the uint RunTimeSeconds.
        /// </summary>
        float _runTime;

        string
            _ldbinFileName,
            _overallTitle,
            _setupName;
        string[] _markerNames;

        RmsWeightId _frequencyWeighting;
        PeakWeightId _peakWeighting;
        DetectorId _detector;
        WeightingNdx
            _rmsWeightIndex,
            _peakWeightIndex;
        DetectorNdx _detectorIndex;
        WeightingNdx _obaWeightIndex;

        /// <summary>
        /// CalibrationLevelTenthsDB is in tenths of a decibel, so 940 stands for 94.0 dB.
        /// </summary>
        int
            _serialNum,
            _curDose,
            _numberMeasurements,
            _calibrationLevelTenthsDB;
        TimeHistoryPeriod _samplePeriod;
        IntegrationMethod _integration;
        ObaBandwidth _obaBandWidth;
        int
            _obaMaxSpectra,
            _language,
            _decimalFormat,
            _dateFormat,
            _taktMetricEnable;
        RandomCorrection _riCorrection;
        int _audioCompression;
        float[] _lnValues;

        float
            _splTrig1,
            _splTrig2,
            _peakTrig1,
            _peakTrig2,
            _peakTrig3,
            _trig1Duration,
            _trig2Duration,
            _peak1Duration,
            _peak2Duration,
            _peak3Duration;
        int
            _trig1Count,
            _trig2Count,
            _peak1Count,
            _peak2Count,
            _peak3Count,
            _slmGain;

        float
            _pauseTime,
            _leq,
            _max,
            _peak,
            _min,
            _lceq,
            _laeq,
            _sea,
            _ltm5,
            _lwIeq,
            _lweq,
            _cminusA,
            _wimplminusleq,
            _eveningPenalty,
            _nightPenalty;

        bool
            _measSnapShotEnable,
            _enableExceedAudioSnapshot;
        uint
            _measSnapShotPeriod,
            _measurementPeriod,
            _dayTime,
            _eveningTime,
            _nightTime,
            _excSnapShotPeriod,
            _snapShotPreTrig;
        UnitConversion _unitsSystem;
        int _gpsControl;
        uint
            _excdTHCount,
            _excdTHPreCount;
        int _excdTHSpectra;
        TimeHistoryPeriod _excdTHPeriod;
        PreampType _nfPreampType;
        int
            _nfWeighting,
            _measSpectralLn,
            _numOba;

        /// <summary>
        /// Rectangular two-dimensional array: every row has the same length, unlike the jagged
        /// _calData.
        /// </summary>
        int[,] _spectralLns;
        long
            _endTime,
            _peakMaxTime,
            _maxTime,
            _minTime;

        int _firstStatisticsRow;

        float[]
            _twa,
            _fullOctaveReferenceSpectra1,
            _fullOctaveReferenceSpectra2,
            _fullOctaveReferenceSpectra3,
            _fullOctaveReferenceSpectra4,
            _thirdOctaveReferenceSpectra1,
            _thirdOctaveReferenceSpectra2,
            _thirdOctaveReferenceSpectra3,
            _thirdOctaveReferenceSpectra4;

        string
            _fullOctaveReferenceSpectra1Name,
            _fullOctaveReferenceSpectra2Name,
            _fullOctaveReferenceSpectra3Name,
            _fullOctaveReferenceSpectra4Name,
            _thirdOctaveReferenceSpectra1Name,
            _thirdOctaveReferenceSpectra2Name,
            _thirdOctaveReferenceSpectra3Name,
            _thirdOctaveReferenceSpectra4Name;

        WeatherEnable _weatherOption;
        WindDirection _windDirection;

        int _windPause;
        float
            _windScale,
            _windThreshold,
            _windExcdLevel,
            _windHysteresis,
            _adc1Scale,
            _adc1Offset,
            _adc2Scale,
            _adc2Offset;
        string
            _windUnits,
            _adc1Units,
            _adc1Description,
            _adc2Units,
            _adc2Description;

        InstrumentMode _mode;
        int _exitTime;

        Frequency
            _loBand,
            _hiBand;
        Rt60NoiseType _rt60NoiseType;
        float _rt60Attenuation;
        Rt60Method _rt60TriggerMethod;
        Frequency _rt60TriggerSource;
        float _rt60TriggerLevel;
        Rt60Bandwidth _rt60Bandwidth;
        int _rt60BuildTime;
        Rt60RunTime _rt60RunTime;
        int _rt60RunCount;
        Rt60SamplePeriod _rt60SamplePeriod;
        int _rt60SaveAverage,
            _rt60SaveAll;
        Rt60NoiseType _rtaNoiseType;
        float _rtaAttenuation;
        Rt60Bandwidth _rtaBandwidth;
        int
            _rtaL1Range,
            _rtaL2Range,
            _rtaB2Range;
        FftWindow _fftWindow;
        FftFrequencySpan _fftFreqSpan;
        FftLines _fftLines;
        FftRunMode _fftRunMode;
        uint
            _runTimer;
        int _measHistEnabled;
        uint
            _measCounts;
        ObaRange _obaRange;
        HeaterState _vaisalaHeaterState;
        uint
            _vaisalaHeaterEnaTime,
            _vaisalaHeaterDisTime;
        FftTonalityStandard _fftTonality;
        FftToneSeekDelta _toneSeekDelta;
        FftRegressionRange _regressionRange;
        bool
            _timeHistoryTruncated,
            _eventTimeHistoryTruncated;

        #region serialize

        /// <summary>
        /// Two overloads: the one taking MfcArchive is chosen when the static type is MfcArchive,
        /// and the IArchive one otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Serialize(IArchive ar)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Serialize(MfcArchive ar)
        {
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern: disposing is true from Dispose() and false from a finalizer,
        /// where managed members must not be touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        #endregion

        /// <summary>
        /// The timestamp of a time-history entry; 0 for an entry the record does not hold.
        /// </summary>
        public override long GetTimeHistoryTimestamp(int entryNum)
        {
            // Reads the THMngr auto property, not _thManager. When THMngr is null the
            // null-conditional makes no call and yields null, which ?? turns into 0. entryNum is
            // not range-checked here, so whatever GetTimestamp does with an out-of-range index
            // passes straight through.
            return THMngr?.GetTimestamp(entryNum) ?? 0;
        }
    }
}
