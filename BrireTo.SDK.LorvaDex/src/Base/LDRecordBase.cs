/*
 * LDRecordBase is the abstract base of a record: it inherits from ReactiveObservableBase and
 * implements ILDRecord. It carries file identity (name, path, size, unique id), device identity
 * (model, serial number, firmware and hardware versions), user text with row numbers, start and
 * run times, limit and noise-floor arrays, and a list of issue strings. Concrete records must
 * supply TmsEnabled and GetTimeHistoryTimestamp. The static MetricLookup lets code read Leq or
 * Metric1Level from any ILDRecord by name.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MVVM;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Base
{
    /// <summary>
    /// Newtonsoft's [JsonObject] without a MemberSerialization argument means opt-out, so every
    /// public property is serialized unless it is marked to be skipped, including computed ones
    /// such as Time_Start and ModelName.
    /// </summary>
    [JsonObject]
    public abstract class LDRecordBase : ReactiveObservableBase, ILDRecord
    {
        private string _dataFileName;

        private string _model;

        private string _serialNumber;

        private string _fwVersion;

        private string _hwVersion;

        private string _user;

        private string _location;

        private string _jobDescription;

        private string _genInfoNote;

        private string _filePath;

        private long _fileSize;

        private string _metric1Type;

        private float _metric1Level;

        private uint _startTimeSeconds;

        private uint _runTimeSeconds;

        private int _numEvents;

        private int _numOverloads;

        private int _userRow;

        private int _locationRow;

        private int _jobDescriptionRow;

        private int _noteRow;

        private int _issueRow;

        private ParseError _parseErrors;

        private long _lastModifiedTime;

        private float[] _nfUnderRangeLimitsRms;

        private float[] _nfUnderRangeLimitsPeak;

        private float[] _nfUnderNoiseFloor;

        private float[] _underRangeLimitsOctave;

        private float[] _underRangeLimitsThirdOctave;

        private float[] _noiseFloorOctave;

        private float[] _noiseFloorThirdOctave;

        private float _nfOverload;

        private MeterType _meterType;

        private uint _purOptions;

        private PTBInfo_t _ptbInfo;

        private string _preampName;

        private uint _sequenceId;

        private string _uniqueFileId;

        private int _skipThreshold;

        private bool _isDisposed;

        /// <summary>
        /// Readonly and assigned only in the constructor, to the very list object that Issues
        /// exposes.
        /// </summary>
        private readonly IList<string> _issues;

        /// <summary>
        /// Metric table of the records that have a single measurement mode (mode 0): it maps a
        /// metric name to a function that reads that metric from any ILDRecord. Records with modes
        /// of their own (SlmRecord, HvmRecord) keep their own table under the same name.
        /// </summary>
        private static readonly Dictionary<int, Dictionary<string, System.Func<ILDRecord, float>>> _metricLookup =
            new Dictionary<int, Dictionary<string, System.Func<ILDRecord, float>>>
            {
                {
                    0, new Dictionary<string, System.Func<ILDRecord, float>>
                    {
                        { "Leq", record => record.Leq },
                        { "Metric1Level", record => record.Metric1Level }
                    }
                }
            };

        /// <summary>
        /// Returns the shared dictionary itself, not a copy.
        /// </summary>
        public static Dictionary<int, Dictionary<string, System.Func<ILDRecord, float>>> MetricLookup
        {
            // Example: MetricLookup[0]["Leq"](record) calls the stored lambda and returns
            // record.Leq; asking for a mode or a name that is not a key throws
            // KeyNotFoundException, as Dictionary's indexer does.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _metricLookup; }
        }

        /// <summary>
        /// Abstract, so every concrete record must implement this getter.
        /// </summary>
        public abstract bool TmsEnabled { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Abstract: each concrete record decides how an entry number maps to a long timestamp.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public abstract long GetTimeHistoryTimestamp(int entryNum);

        public string DataFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string Model
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string SerialNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string FwVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string HwVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// User, Location, JobDescription, GenInfoNote and FilePath are virtual, unlike
        /// DataFileName through HwVersion above, so a subclass can override these to act on reads
        /// or assignments.
        /// </summary>
        public virtual string User
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual string Location
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual string JobDescription
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual string GenInfoNote
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual string FilePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual long FileSize
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        public virtual string Metric1Type
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        /// <summary>
        /// MetricLookup's "Metric1Level" entry reads this through ILDRecord, so for a record based
        /// on this class an override here changes what that lookup returns.
        /// </summary>
        public virtual float Metric1Level
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        /// <summary>
        /// Unsigned 32-bit seconds; Time_Start below exposes it widened to long.
        /// </summary>
        public virtual uint StartTimeSeconds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        public virtual uint RunTimeSeconds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        public int NumEvents
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int NumOverloads
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int UserRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int LocationRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int JobDescriptionRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int NoteRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public int IssueRow
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public bool ParseErrorOccurred
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default;
            }
        }

        /// <summary>
        /// Settable in full; ParseErrorOccurred beside it is read-only.
        /// </summary>
        public ParseError ParseErrors
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public virtual long LastModifiedTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            set;
        }

        /// <summary>
        /// Arrays are reference types, so this getter and the others like it hand out the record's
        /// own array; writing into an element changes the record's data, with no copy in between.
        /// </summary>
        public float[] NFUnderRangeLimitsRms
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] NFUnderRangeLimitsPeak
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] NFUnderNoiseFloor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] UnderRangeLimitsOctave
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] UnderRangeLimitsThirdOctave
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] NoiseFloorOctave
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float[] NoiseFloorThirdOctave
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public float NFOverload
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public MeterType MeterType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public uint PurOptions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public PTBInfo_t PTBInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string PreampName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public uint SequenceId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        public string UniqueFileId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Publicly settable int; nothing in this class clamps it or checks its range.
        /// </summary>
        public int SkipThreshold
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// A get-only auto-property, so the constructor is the only place that can set it; callers
        /// may still add and remove items through the list.
        /// </summary>
        public IList<string> Issues { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Protected, so only subclasses can construct a record. Issues and _issues are pointed at
        /// one List&lt;string&gt;, so an item added through either is seen through both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected LDRecordBase()
        {
            _issues = new List<string>();
            Issues = _issues;
        }

        /// <summary>
        /// Virtual and empty by default; a subclass overrides it to act on a Newtonsoft JObject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateChartInfo(JObject info)
        {
        }

        /// <summary>
        /// Using `override` requires ReactiveObservableBase to declare a virtual or abstract
        /// Dispose(bool), so disposal of a record goes through that base type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Virtual, with no arguments; PreampName can also be assigned directly through its public
        /// setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetPreampName()
        {
        }

        /// <summary>
        /// A record stays active until it is removed from its project.
        /// </summary>
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Widens StartTimeSeconds from uint to long, so no value changes sign: 4000000000u reads
        /// as 4000000000L. It has no setter.
        /// </summary>
        public long Time_Start => StartTimeSeconds;

        /// <summary>
        /// Read-only alias of Model, returning the same string reference.
        /// </summary>
        public string ModelName => Model;

        /// <summary>
        /// Virtual; MetricLookup's "Leq" entry reads it through ILDRecord, so an override changes
        /// what that lookup yields.
        /// </summary>
        public virtual float Leq { get; set; }

        public int DeviceFileId { get; set; }

        /// <summary>
        /// The event settings the file holds for the measurement as a whole.
        /// </summary>
        public EventInfo Event { get; set; } = new EventInfo();

        /// <summary>
        /// Returns the same object as Event, not a copy; it is non-null unless someone assigns null
        /// to Event.
        /// </summary>
        public EventInfo GetEvent() => Event;

        public SoundRecord SoundRecord { get; set; }

        public uint CalBits { get; set; }

        /// <summary>
        /// Nullable, so "no value" can be told apart from 0.
        /// </summary>
        public uint? DateRecord { get; set; }

        public FirmwareInfo FWRecord { get; set; }

        public RecordHeaderInfo HeaderRecord { get; set; }

        public int SealState { get; set; }

        public uint SealStateFlags { get; set; }
    }
}
