using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// What the sound level meter translator and its block parser read into a record: the raw
    /// record bytes, the record header, the settings blocks, the room acoustics blocks and the
    /// measurement objects and meta blocks found in the record, kept per block level.
    /// </summary>
    public partial class SlmRecord
    {
        /// <summary>
        /// Measurement objects and meta blocks by block level, in the order they were added.
        /// </summary>
        private readonly Dictionary<int, List<object>> _blocksByLevel = new Dictionary<int, List<object>>();

        /// <summary>
        /// Map headers of the spectra kept in the record, by their map position.
        /// </summary>
        private readonly SortedDictionary<long, HistoryRecordInfo> _mapHeaders = new SortedDictionary<long, HistoryRecordInfo>();

        #region raw record

        /// <summary>
        /// The record as read from (or rebuilt for) the file.
        /// </summary>
        public byte[] Record { get; set; }

        /// <summary>
        /// The page data the record's blocks are walked in.
        /// </summary>
        public byte[] PageData { get; set; }

        /// <summary>
        /// The bytes the block parser decodes the blocks from.
        /// </summary>
        public byte[] Data { get; set; }

        public RecordType_t RecordType { get; set; }

        public SlmRecordHeader_t SlmHeader { get; set; }

        public SlmManufacturingRecord ManufacturingRecord { get; set; } = new SlmManufacturingRecord();

        public MachineModel MachineModel { get; set; }

        /// <summary>
        /// True for records in the download format, whose user preferences carry the job name.
        /// </summary>
        public bool IsDLFormat { get; set; }

        public string ReadWarningMessage { get; set; }

        #endregion

        #region system settings

        public int InternalPasswordLocksOut { get; set; }

        public int ExternalPasswordLocksOut { get; set; }

        public float CoarseWtMax { get; set; }

        public int BatteryCapacity { get; set; }

        public float MaxCaLevel { get; set; }

        public int DoseNoDisplay { get; set; }

        public bool SoundMass { get; set; }

        /// <summary>
        /// Largest count the meter's integrators hold.
        /// </summary>
        public long IntegerMax { get; set; }

        #endregion

        #region user preferences

        public PreWeightingEnum PreWeighting { get; set; }

        public PreWeightingEnum PreWeightingXtra { get; set; }

        public bool Operating { get; set; }

        public int RemoteType { get; set; }

        public MeterMicCap ExtMicCap { get; set; }

        public string name { get; set; }

        public string Operator { get; set; }

        public string JobName { get; set; }

        public bool FastSlowImpulse { get; set; }

        #endregion

        #region measurement controls and history

        /// <summary>
        /// Number of the first history block of the run.
        /// </summary>
        public uint StartHistory { get; set; }

        public uint StartOverallHistory { get; set; }

        public DateTime StartHistoryTime { get; set; }

        /// <summary>
        /// StartTime as a date and time, in UTC.
        /// </summary>
        public DateTime StartDateTime => ReadOnlyConstants.EPOCH.AddSeconds(StartTime);

        public int ShortDoseTime { get; set; }

        public int LongDoseTime { get; set; }

        /// <summary>
        /// Length of one history interval in seconds.
        /// </summary>
        public float Interval { get; set; }

        /// <summary>
        /// Number of intervals the first history block lies after the start of the run.
        /// </summary>
        public float _intOffset { get; set; }

        /// <summary>
        /// Number of the last history block read.
        /// </summary>
        public int BlockCount { get; set; }

        public DateTime PrevTimeAmount { get; set; }

        public MetricType Metric { get; set; }

        public float PreDoseTime { get; set; }

        public long PreDoseOffset { get; set; }

        public long PreviousBlockOffset { get; set; }

        #endregion

        #region calibration

        public LastCal LastCal { get; set; }

        public DateTime LastCalTime { get; set; }

        public long LastCalibrationOffset { get; set; }

        public float CalPressure { get; set; }

        public PressureReference PrReference { get; set; }

        #endregion

        #region overall, spectra and events

        public double OverallAcoustical { get; set; }

        public IntegrationMethod fftIntegration { get; set; }

        public bool OverallFFTWeighted { get; set; }

        public bool OverallFFTTimeCaptured { get; set; }

        public bool IncludeSpectralData { get; set; }

        public long MapStart { get; set; }

        public long CurrentMapPos { get; set; }

        public long EventOffset { get; set; }

        public int EventByteLength { get; set; }

        public bool EventsPreferenceSet { get; set; }

        /// <summary>
        /// Pre- and post-event buffer times in seconds.
        /// </summary>
        public double PreEventBufferTime { get; set; }

        public double PostEventBufferTime { get; set; }

        #endregion

        #region room acoustics

        public RAL1_t RAL1 { get; set; }

        public RAL2_t RAL2 { get; set; }

        public RAB2_t RAB2 { get; set; }

        public RAT2_t RAT2 { get; set; }

        public int RBL1 { get; set; }

        public int RCL1 { get; set; }

        public int RDL1 { get; set; }

        public float R8L1 { get; set; }

        public float R6L1 { get; set; }

        public float AcP1000000 { get; set; }

        public float Ac { get; set; }

        public float AIn { get; set; }

        public float DnL1 { get; set; }

        public float DenL1 { get; set; }

        public int RBL2 { get; set; }

        public int RCL2 { get; set; }

        public int RDL2 { get; set; }

        public float R8L2 { get; set; }

        public float R6L2 { get; set; }

        public float DnL2 { get; set; }

        public float DenL2 { get; set; }

        #endregion

        #region blocks

        /// <summary>
        /// The meta blocks of the record, in the order they were added.
        /// </summary>
        public IList<MetaBlockInfo> MetaBlockList { get; } = new List<MetaBlockInfo>();

        /// <summary>
        /// Adds a measurement object under its block level.
        /// </summary>
        public void AddBlock(HistoryRecordInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            BlocksAt(info.BlockLevel).Add(info);
        }

        /// <summary>
        /// Adds a meta block to the meta block list and under the meta block level.
        /// </summary>
        public void AddBlock(MetaBlockInfo block)
        {
            if (block == null)
            {
                throw new ArgumentNullException(nameof(block));
            }

            MetaBlockList.Add(block);
            BlocksAt(MetaBlockInfo.BlockLevel).Add(block);
        }

        /// <summary>
        /// The measurement object of the given block level, block number, category and kind (the
        /// last one added when there are several), or null.
        /// </summary>
        public object GetBlock(int blockLevel, int blockNumber, MeasObjCat category, MeasObjType objectType)
        {
            if (!_blocksByLevel.TryGetValue(blockLevel, out var blocks))
            {
                return null;
            }

            return blocks.OfType<HistoryRecordInfo>()
                .LastOrDefault(info => info.Matches(blockLevel, blockNumber, category, objectType))?.Measurement;
        }

        /// <summary>
        /// The first meta block of the given block level that matches, or null.
        /// </summary>
        public MetaBlockInfo GetBlock(int blockLevel, Func<MetaBlockInfo, bool> match)
        {
            if (!_blocksByLevel.TryGetValue(blockLevel, out var blocks))
            {
                return null;
            }

            return blocks.OfType<MetaBlockInfo>().FirstOrDefault(match);
        }

        /// <summary>
        /// Puts the map header of a measurement object at the given map position and returns the
        /// position of the next map header.
        /// </summary>
        public long AddMapHeader(HistoryRecordInfo info, long mapPos)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            _mapHeaders[mapPos] = info;
            return mapPos + 1;
        }

        /// <summary>
        /// The map headers in map position order.
        /// </summary>
        public IEnumerable<HistoryRecordInfo> MapHeaders => _mapHeaders.Values;

        private List<object> BlocksAt(int blockLevel)
        {
            if (!_blocksByLevel.TryGetValue(blockLevel, out var blocks))
            {
                blocks = new List<object>();
                _blocksByLevel.Add(blockLevel, blocks);
            }

            return blocks;
        }

        #endregion
    }
}
