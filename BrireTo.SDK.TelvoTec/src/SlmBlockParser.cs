/*
 * Decodes the tagged blocks of a stored meter data file into an SlmRecord, with one handler per
 * block kind, each given the stream, the record and the block's BlockInfo (tag, pos, len). Most
 * handlers first compare bi.len with the marshalled size of the expected struct. On a mismatch
 * they move the stream back, to the entry position or to bi.pos + BLK_SIZE, and return without
 * touching the record. On a match most decode from the record's in-memory Data buffer at offset
 * curr - bi.pos, fill record fields or add history blocks through AddBlock, and finish at bi.pos +
 * bi.len; a few read the stream directly instead. Handlers pass state to each other through the
 * record, so order matters: ProcessBlockControls sets the StartHistory values that the Ln table
 * and FFT handlers later read, and ProcessBlockEventRecord walks nested headers itself and
 * dispatches them to the other handlers.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.MetaData;
using BrireTo.SDK.TelvoTec.Helper;
using static BrireTo.SDK.TelvoTec.Helper.IOHelper;
namespace BrireTo.SDK.TelvoTec
{
    public partial class SlmBlockParser
    {
        /// <summary>
        /// Set once in the constructor and read only by ProcessBlockSystem, where it picks 65535
        /// instead of 0xFFFFFFFF as the integer ceiling for meter types other than FLOAT and BIG.
        /// </summary>
        readonly bool _limitFor32Bit;

        readonly ILogFile _log;
        int _excessFftHistories;
        public int ExcessFftHistories
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return _excessFftHistories; }
        }

        /// <summary>
        /// A null logProvider leaves _log null through the null-conditional call, so any use of
        /// _log has to tolerate null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlmBlockParser(bool limitFor32Bit, ILogProvider logProvider = null)
        {
            _limitFor32Bit = limitFor32Bit;
            _log = logProvider?.GetLog(BrireTo.SDK.LorvaDex.Core.LogType.GeneralLog);
        }

        /// <summary>
        /// Copies system settings into the record without moving the stream. Both the size-mismatch
        /// exit and the normal exit seek back to the entry position, so stepping past the block is
        /// not done here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockSystem(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            int expectedBlockSize = Marshal.SizeOf(typeof(SystemSettings_t));
            if (bi.len != expectedBlockSize)
            {

                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            // The struct is taken from dataRec.Data, not from the stream. The offset curr - bi.pos
            // is the stream position measured from bi.pos, and because Data is read rather than
            // fs, the stream stays at curr.
            SystemSettings_t systemSettings = BytesToStruct<SystemSettings_t>(dataRec.Data, curr - bi.pos);

            dataRec.InternalPasswordLocksOut = systemSettings.Combination1;
            dataRec.ExternalPasswordLocksOut = systemSettings.Combination3;
            dataRec.CoarseWtMax = systemSettings.CoarseWtMax;
            dataRec.BatteryCapacity = systemSettings.BatteryCapacity;
            dataRec.MaxCaLevel = systemSettings.MaxCaLevel;
            dataRec.DoseNoDisplay = systemSettings.DoseNoDisplay;

            // SoundMass is true only for SLM_2245 with a stored value of exactly 1. Every other
            // model gets false, whatever the stored value is.
            if (dataRec.MachineModel == MachineModel.SLM_2245)
            {
                dataRec.SoundMass = systemSettings.SoundMass == 1;
            }
            else
            {
                dataRec.SoundMass = false;
            }

            // IntegerMax depends only on meter type and the constructor flag: FLOAT or BIG gives
            // 1048576; other types get 65535 when _limitFor32Bit is set and 0xFFFFFFFF
            // (4294967295) when it is not.
            if (dataRec.ManufacturingRecord.MeterType == MeterType.FLOAT || dataRec.ManufacturingRecord.MeterType == MeterType.BIG)
                dataRec.IntegerMax = 1048576L;
            else
            {
                if (_limitFor32Bit)
                    dataRec.IntegerMax = 65535;
                else
                    dataRec.IntegerMax = 0xFFFFFFFF;
            }

            fs.Seek(curr, SeekOrigin.Begin);
            return;
        }

        /// <summary>
        /// Uses the same size check as the other handlers, but on success the stream is never
        /// repositioned, so it stays at the entry position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockPreference(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            int expectedBlockSize = Marshal.SizeOf(typeof(UserPreferences_t));
            if (bi.len != expectedBlockSize)
            {

                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            UserPreferences_t preferences = BytesToStruct<UserPreferences_t>(dataRec.Data, curr - bi.pos);

            // Raw values are cast straight to the enums with no range check, so an unknown stored
            // number becomes an undefined enum value rather than an error.
            dataRec.PreWeighting = (PreWeightingEnum)preferences.PreWtA;

            // These flags, like FastSlowImpulse below, are true only for the value 1; 0 or any
            // other value gives false.
            dataRec.Operating = preferences.Operating == 1;

            dataRec.RemoteType = preferences.RemoteType;

            if (dataRec.RemoteType >= (int)RemoteTypeEnum.MIC_D)
                dataRec.ExtMicCap = (MeterMicCap)preferences.Microphone;
            else
                dataRec.ExtMicCap = (MeterMicCap)preferences.Microphone;

            dataRec.PreWeightingXtra = (PreWeightingEnum)preferences.PreWtXtra;

            dataRec.name = preferences.Name;
            dataRec.Operator = preferences.Operator;
            dataRec.Location = preferences.Location;
            dataRec.FastSlowImpulse = preferences.FastSlowImpulse == 1;

            // JobName is copied only for DL-format records; any other record keeps whatever
            // JobName it already had.
            if (dataRec.IsDLFormat)
            {
                dataRec.JobName = preferences.JobName;
            }

            return;
        }

        /// <summary>
        /// Rescales raw controls in place before ProcessBlockControls copies them. For SLM_2245,
        /// both dose times are multiplied by 6.25 * 16 / 10, which is exactly 10, so a stored 30
        /// becomes 300. GainBias gains 30 / 10.0 = 3, because the division binds before the
        /// addition. Separately from the model check, every meter type except BIG and FLOAT has 61
        /// subtracted from InputOffset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CorrectControlsForModel(SlmRecord dataRec, ref MeasControls_t controls)
        {
            if (dataRec.MachineModel == MachineModel.SLM_2245)
            {
                controls.ShortDoseTime = (int)(6.25 * controls.ShortDoseTime * 16.0 / 10.0);
                controls.LongDoseTime = (int)(6.25 * controls.LongDoseTime * 16.0 / 10.0);
                controls.GainBias = (int)(controls.GainBias + 30 / 10.0);
            }

            if (dataRec.ManufacturingRecord.MeterType != MeterType.BIG && dataRec.ManufacturingRecord.MeterType != MeterType.FLOAT)
            { // correct input offset
                controls.InputOffset -= 61;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockControls(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            if (bi.len != Marshal.SizeOf(typeof(MeasControls_t)))
            {

                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            MeasControls_t controls = BytesToStruct<MeasControls_t>(dataRec.Data, curr - bi.pos);

            // The corrections have to run before the copies below, because the record stores the
            // corrected dose times. StartHistory feeds both StartHistory and StartOverallHistory;
            // ProcessBlockOverallFFT uses StartOverallHistory when it creates its time
            // measurement.
            CorrectControlsForModel(dataRec, ref controls);
            dataRec.StartHistory = controls.StartHistory;
            dataRec.StartOverallHistory = controls.StartHistory;
            dataRec.StartTime = controls.StartTime;
            dataRec.EndTime = controls.EndTime;
            dataRec.ShortDoseTime = controls.ShortDoseTime;
            dataRec.LongDoseTime = controls.LongDoseTime;

            // The relative seek ends the stream at bi.pos + bi.len. With bi.pos 100, curr 120 and
            // bi.len 64, it moves 64 - 20 = 44 bytes and lands on 164. Most handlers below close
            // the same way.
            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        /// <summary>
        /// Unlike most handlers, this one reads the payload from the stream itself. It accepts any
        /// length from the LastCalVal_t size up to the bytes left in the stream, reads bi.len bytes
        /// into an unmanaged buffer and keeps only CalBit of the first decoded struct. The stream
        /// is left after the bytes read, and LastCalibrationOffset stores the entry position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockCal(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;

            if (bi.len < Marshal.SizeOf(typeof(LastCalVal_t)) || bi.len > fs.Length - curr)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            UnmanagedArray<byte> buffer = new UnmanagedArray<byte>(bi.len);

            fs.Read(buffer, 0, bi.len);
            dataRec.LastCal = (LastCal)buffer.Convert<LastCalVal_t>()[0].CalBit;

            dataRec.LastCalibrationOffset = curr;

            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockOverall(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            int expectedBlockSize = Marshal.SizeOf(typeof(SlmDataLevels_t));
            if (bi.len != expectedBlockSize)
            {

                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmDataLevels_t overallLevels = BytesToStruct<SlmDataLevels_t>(dataRec.Data, curr - bi.pos);

            // Wraps the overall levels in an OverallMeasurement and stores its history record; no
            // other record field changes.
            OverallMeasurement overall = new OverallMeasurement(overallLevels);

            dataRec.AddBlock(overall.HistoryRecordInfo);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockOverallFFT(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            int expectedBlockSize = Marshal.SizeOf(typeof(SlmFftLevels_t));
            if (bi.len != expectedBlockSize)
            {

                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmFftLevels_t overallFFTLevels = BytesToStruct<SlmFftLevels_t>(dataRec.Data, curr - bi.pos);

            // Integration and weighting are refreshed from every valid FFT block. The time
            // measurement below is added once per record, because OverallFFTTimeCaptured stays
            // true after the first one, so later blocks only update these two fields.
            dataRec.fftIntegration = overallFFTLevels.FftIntegration;
            dataRec.OverallFFTWeighted = overallFFTLevels.OverallFFTWeighted != 0;

            if (!dataRec.OverallFFTTimeCaptured)
            {
                // The measurement is anchored at StartOverallHistory, which ProcessBlockControls
                // fills. If no controls block has been handled yet, the record's current value is
                // used.
                OverallFftTimeMeasurement fftTime = new OverallFftTimeMeasurement(dataRec.StartOverallHistory);
                fftTime.OverallFFTFreq = overallFFTLevels.OverallFFTFreq;
                fftTime.FftIntegration = overallFFTLevels.FftIntegration;
                dataRec.AddBlock(fftTime.HistoryRecordInfo);

                dataRec.OverallFFTTimeCaptured = true;
            }

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockDose(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            // Two lengths are accepted: the full DoseLevels_t size, and exactly 4 bytes less (for
            // example 196 when the struct marshals to 200). Any other length rewinds to curr and
            // returns.
            int expectedBlockSize = Marshal.SizeOf(typeof(DoseLevels_t));
            // Need to account for zero predose time until we can confirm structure size changes will not cause issues with legacy data. 
            // dotnet obeys 4-byte alignment. 8 byte alignment when double or int64 was used in the structure. Similar to c++ /Zp8 /Zp4(obsolete) /Zp2 /Zp1(default)
            if (bi.len - expectedBlockSize == -4)
            {
                // a block without predose time is accepted as it is
            }
            else if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            DoseLevels_t doseLevels = BytesToStruct<DoseLevels_t>(dataRec.Data, curr - bi.pos);

            DoseMeasurement doseMeasurement = new DoseMeasurement(doseLevels);

            dataRec.AddBlock(doseMeasurement.HistoryRecordInfo);

            // The seek uses bi.len, so a block that is 4 bytes short still ends at bi.pos + bi.len
            // rather than at the full struct size.
            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockLnTable(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            // lnOffset is BLK_SIZE before the entry position, and the same value goes to
            // LoadLnIVData for every detector.
            long lnOffset = curr - BLK_SIZE;

            int lnTableSize = Marshal.SizeOf(typeof(SlmLevels_t));
            // The block holds one SlmLevels_t per Ln detector, so with NumLnDets 3 only exactly
            // three struct sizes pass. With NumLnDets 0, only a zero-length block passes; the
            // detector loop then does nothing, but the timestamp logic still runs and updates
            // PrevTimeAmount.
            int expectedBlockSize = dataRec.ManufacturingRecord.NumLnDets * lnTableSize;

            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmLevels_t[] lev = BytesToStructArray<SlmLevels_t>(dataRec.Data, curr - bi.pos, dataRec.ManufacturingRecord.NumLnDets);

            // currRec is dataRec.BlockCount + 1, and comparing it with StartHistory decides how
            // the timestamp is derived.
            int currRec = dataRec.BlockCount + 1;

            DateTime currTime = dataRec.StartDateTime;

            // starting time of record ? use new calculation
            if (currRec == dataRec.StartHistory)
            {
                // For the first history record, the time is StartDateTime plus Interval *
                // _intOffset whole seconds. The +0.0005 lets a product such as 2.9999999 floor to
                // 3 rather than 2, while 120.4 still floors to 120.
                currTime = currTime.AddSeconds(Math.Floor((dataRec.Interval * dataRec._intOffset) + 0.0005));
            }
            else
            {
                // Every later record is Interval seconds after the previous record's stored time.
                // This expects record currRec - 1 to be held as an IntervalMeasurement under that
                // category and type.
                IntervalMeasurement ivMeasPrev = dataRec.GetBlock(IntervalMeasurementBlock.BlockLevel, currRec - 1, MeasObjCat.nMObjTrackingSinean, MeasObjType.nMObjGenLevelSinean) as IntervalMeasurement;

                DateTime ivMeasPrevTime = ivMeasPrev.HistoryRecordInfo.Time;
                currTime = ivMeasPrevTime.AddSeconds(dataRec.Interval);
            }

            // A time less than 50 seconds after PrevTimeAmount is pushed forward by 32768 seconds.
            // For example, with PrevTimeAmount 10:00:00 and currTime 10:00:30 the gap is 30, so
            // currTime moves 32768 s later. Either way, PrevTimeAmount ends equal to the final
            // currTime.
            if (currTime.Subtract(dataRec.PrevTimeAmount).TotalSeconds >= 50.0)
            {
                dataRec.PrevTimeAmount = currTime;
            }
            else
            {
                //specifically for 2260, must be removed in newer code
                currTime = currTime.AddSeconds(32768.0);
                dataRec.PrevTimeAmount = currTime;
            }

            // currTime is passed by ref, so any change LoadLnIVData makes to it carries into the
            // next detector's call.
            for (int i = 0; i < dataRec.ManufacturingRecord.NumLnDets; i++)
                LoadLnIVData(ref lev[i], dataRec, lnOffset, i, currRec, ref currTime);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockLegacyLnTable(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            long lnOffset = curr - BLK_SIZE;

            int lnTableSize = Marshal.SizeOf(typeof(SlmLevels_t));
            int expectedBlockSize = dataRec.ManufacturingRecord.NumLnDets * lnTableSize;

            // A block exactly twice the expected size is taken as a single table: bi.len is
            // reduced to the expected size and the stream steps back 8 bytes. The payload is still
            // read from Data at curr - bi.pos, but the closing relative seek starts from curr - 8,
            // so such a block ends at bi.pos + expectedBlockSize - 8.
            if (bi.len == 2 * expectedBlockSize)
            { // we've encountered a weird data file with blocks of size 728 after interval overflow?

                bi.len = expectedBlockSize;
                fs.Seek(curr - 8, SeekOrigin.Begin);
            }

            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmLevels_t[] lev = BytesToStructArray<SlmLevels_t>(dataRec.Data, curr - bi.pos, dataRec.ManufacturingRecord.NumLnDets);

            // From here on, the record number, the 50-second check and the ref currTime chain work
            // exactly as in ProcessBlockLnTable.
            int currRec = dataRec.BlockCount + 1;

            DateTime currTime = dataRec.StartDateTime;
            // starting time of record ? use new calculation
            if (currRec == dataRec.StartHistory)
            {
                currTime = currTime.AddSeconds(Math.Floor((dataRec.Interval * dataRec._intOffset) + 0.0005));
            }
            else
            {
                IntervalMeasurement ivMeasPrev = dataRec.GetBlock(IntervalMeasurementBlock.BlockLevel, currRec - 1, MeasObjCat.nMObjTrackingSinean, MeasObjType.nMObjGenLevelSinean) as IntervalMeasurement;

                DateTime ivMeasPrevTime = ivMeasPrev.HistoryRecordInfo.Time;
                currTime = ivMeasPrevTime.AddSeconds(dataRec.Interval);
            }
        
            if (currTime.Subtract(dataRec.PrevTimeAmount).TotalSeconds >= 50.0)
            {
                dataRec.PrevTimeAmount = currTime;
            }
            else
            {
                //specifically for 2260, must be removed in newer code
                currTime = currTime.AddSeconds(32768.0);
                dataRec.PrevTimeAmount = currTime;
            }

            for (int i = 0; i < dataRec.ManufacturingRecord.NumLnDets; i++)
                LoadLnIVData(ref lev[i], dataRec, lnOffset, i, currRec, ref currTime);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockSession(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockVoice(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockVoiceComp(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        /// <summary>
        /// Records one offset per BLK_SIZE step of the payload and reads no audio. It first skips
        /// one BLK_SIZE, then on each step stores the position BLK_SIZE behind the cursor, so the
        /// first offset is the entry position. A bi.len of 3 * BLK_SIZE gives three offsets, 2.5 *
        /// BLK_SIZE also gives three because the loop rounds up, and 0 gives none. A final BLK_SIZE
        /// skip follows, so the stream moves BLK_SIZE * (offsets + 2) in total.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockAudio(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi, ref AudioBlockInfo abi)
        {
            fs.Seek(BLK_SIZE, SeekOrigin.Current);
            for (int audioBlock = 0; audioBlock < bi.len; audioBlock += BLK_SIZE)
            {
                abi.AudioBlockOffsets.Add(fs.Position - BLK_SIZE);
                fs.Seek(BLK_SIZE, SeekOrigin.Current);
            }

            fs.Seek(BLK_SIZE, SeekOrigin.Current);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockAudioComp(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEvents(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // EventOffset 0 marks "not set", so only the first events block stores an offset
            // (BLK_SIZE before the current position) and its length. Later blocks change neither
            // field, but the stream always moves forward by bi.len.
            if (dataRec.EventOffset == 0L)
            {
                dataRec.EventOffset = fs.Position - BLK_SIZE;
                dataRec.EventByteLength = bi.len;
            }

            fs.Seek(bi.len, SeekOrigin.Current); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockIntervals(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // On a mismatch the stream goes to bi.pos + BLK_SIZE rather than back to the entry
            // position, and Interval keeps its earlier value.
            long blockSize = Marshal.SizeOf(typeof(Interval_t));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return; // not enough data.
            }

            long curr = fs.Position;

            Interval_t intrvl = BytesToStruct<Interval_t>(dataRec.Data, curr - bi.pos);

            dataRec.Interval = intrvl.Interval;

            // Applies only to the INTERVAL metric. PreDoseOffset is PreviousBlockOffset minus
            // PreDoseTime * 64, so a PreDoseTime of 2.5 subtracts 160; the long cast truncates any
            // fraction.
            if (dataRec.Metric == MetricType.INTERVAL)
                dataRec.PreDoseOffset = dataRec.PreviousBlockOffset - (long)((double)dataRec.PreDoseTime * 64);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEventRecord(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // Walks the nested blocks inside this record with its own cursor, curr, so it does not
            // depend on where each handler leaves the stream.
            long curr = fs.Position;

            bool foundEnd = false;
            long ethOffset = -1;
            while (!foundEnd)
            {
                // Each nested header is decoded from Data at curr - bi.pos, and then curr steps
                // past it by BLK_SIZE. The stream itself is not moved, so each handler is entered
                // with the stream at the start of the nested header, not at its payload.
                BlockInfo bHdr = ReadBlockInfo(dataRec.Data, curr - bi.pos);

                curr += BLK_SIZE;
                switch (bHdr.tag)
                {
                    // Tags 0, 0xffff, BlockEndTag and ParamMaxTag end the walk. The seek below
                    // still runs for that header, and after the loop the stream is placed at
                    // bi.pos + bi.len anyway.
                    case 0:                    
                    case 0xffff:  
                    case (char)BlockTag.BlockEndTag:
                    case (char)BlockTag.ParamMaxTag:
                        foundEnd = true;
                        break;
                    case (char)BlockTag.EventTimeHistoryTag:
                        // The event time history is taken to start 1024 bytes past the end of the
                        // nested header. That offset is passed on, and
                        // ProcessBlockEventTimeHistory stores it as EventOffset.
                        ethOffset = curr + (1024);
                        ProcessBlockEventTimeHistory(fs, dataRec, bHdr, ethOffset);
                        break;
                    case (char)BlockTag.EventTag: // should be the first found
                        // The first EventTag sets EventOffset relative to bi.pos, plus 1024 + 12.
                        // The ProcessBlockEvents call that follows then finds it nonzero and only
                        // skips bytes.
                        if (dataRec.EventOffset == 0L)
                        {
                            dataRec.EventOffset = curr - bi.pos + (1024) + 12; //hack to point past the overall count which is not a real event
                        }

                        ProcessBlockEvents(fs, dataRec, bHdr);
                        break;
                    // Tag 0x000d is stepped over without calling any handler.
                    case 0x000d:
                        break;
                    default:
                        // Any other tag goes to ProcessMetaBlock, which only skips its length.
                        ProcessMetaBlock(fs, dataRec, bHdr);
                        break;
                }
                // This absolute seek fixes where the next header is read, overriding wherever the
                // handler left the stream. A nested length of 0 moves curr only BLK_SIZE further
                // on.
                fs.Seek(curr + bHdr.len, SeekOrigin.Begin);
                curr += bHdr.len;
            }

            // However far the walk went, the stream finishes at bi.pos + bi.len.
            fs.Seek(bi.pos + bi.len, SeekOrigin.Begin);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEventTimeHistory(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi, long ethOffset)
        {
            long curr = fs.Position;

            SlmEventSummary_t eventSummary = null;
            SlmEventHeader_t eventHeader = null;
            EventMeasurement eventMeasurement = null;

            // Accepts any length from the summary size up to the bytes remaining. The summary is
            // read from the stream into an unmanaged buffer, so the stream advances by the bytes
            // read.
            if (bi.len < Marshal.SizeOf(typeof(SlmEventSummary_t)) || bi.len > fs.Length - curr)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            UnmanagedArray<byte> buffer = new UnmanagedArray<byte>(bi.len);
            fs.Read(buffer, 0, bi.len);
            eventSummary = buffer.Convert<SlmEventSummary_t>()[0];

             
            // The |= makes EventsPreferenceSet sticky: once any summary reports 1, the flag stays
            // true for the record.
            dataRec.EventsPreferenceSet |= eventSummary.EventsPreferenceSet() == 1; 
            // ToLocalTime converts a Utc or Unspecified time into the machine's time zone and
            // returns a Local time unchanged, so the stored value depends on the machine running
            // the parse.
            dataRec.LastCalTime = eventSummary.LastCalibrationTime().ToLocalTime();
            
            // Overwrites any EventOffset set earlier by ProcessBlockEvents or
            // ProcessBlockEventRecord.
            dataRec.EventOffset = ethOffset;
            // Both buffer counts are divided by 1000, so a NumPreEvent of 2500 gives 2.5.
            dataRec.PreEventBufferTime = (float)eventSummary.NumPreEvent / 1000.0;
            dataRec.PostEventBufferTime = (float)eventSummary.NumPostEvent / 1000.0;
            
            // The event headers are read from ethOffset, not from just after the summary. Each of
            // the NumLnDets headers becomes one EventMeasurement, and EventByteLength ends up as
            // the size of a single header.
            fs.Position = ethOffset;
            for (int i = 0; i < dataRec.ManufacturingRecord.NumLnDets; i++)
            {
                dataRec.EventByteLength = Marshal.SizeOf(typeof(SlmEventHeader_t));
                buffer = new UnmanagedArray<byte>(dataRec.EventByteLength);
                fs.Read(buffer, 0, dataRec.EventByteLength);
                eventHeader = buffer.Convert<SlmEventHeader_t>()[0];

                eventMeasurement = new EventMeasurement(eventHeader);
                dataRec.AddBlock(eventMeasurement.HistoryRecordInfo);
            }

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockOverload(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            long ovldOffset = curr - BLK_SIZE;

            int ovldSize = Marshal.SizeOf(typeof(SlmOverloadSummary_t));
            int expectedBlockSize = dataRec.ManufacturingRecord.NumLnDets * ovldSize;

            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmOverloadSummary_t[] overload = BytesToStructArray<SlmOverloadSummary_t>(dataRec.Data, curr - bi.pos, dataRec.ManufacturingRecord.NumLnDets);

            // The loop bound is 1, so only overload[0] goes to LoadOverloadData, even though the
            // size check requires all NumLnDets summaries.
            for (int i = 0; i < 1; i++)
                LoadOverloadData(overload[i], dataRec, ovldOffset, i);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockProfile(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            int expectedMetaLength = 1752; // 12 + 48 + (320 * 2 tables * 2 floats * 2 chans)

            // Unlike most handlers, a length mismatch here sets a warning on the record and skips
            // the whole block to bi.pos + bi.len.
            if (bi.len != expectedMetaLength)
            {
                dataRec.ReadWarningMessage = "Unexpected profile block length";
                fs.Seek(bi.pos + bi.len, SeekOrigin.Begin);
                return; // not enough data.
            }

            long curr = fs.Position;
            SlmDataLevels_t summary;
            // The first 16 bytes are four ints at offsets 0, 4, 8 and 12. They fill the type and
            // the A, C and ECold integer levels of a summary built locally.
            summary.Type = BytesToStruct<int>(dataRec.Data, curr - bi.pos); // the type is not an int
            summary.A.Int = BytesToStruct<int>(dataRec.Data, curr - bi.pos + 4);
            summary.C.Int = BytesToStruct<int>(dataRec.Data, curr - bi.pos + 8);
            summary.ECold.Int = BytesToStruct<int>(dataRec.Data, curr - bi.pos + 12);


            long idx = curr - bi.pos + 16;
            var dets = BytesToStructArray<SlmLevels_t>(dataRec.Data, idx, 2);
            // OverallAcoustical is the A level in hundredths, so 8534 gives 85.34.
            dataRec.OverallAcoustical = ((double)summary.A.Int) / 100;

            // The profile's time is StartHistoryTime plus Interval times the smaller of BlockCount
            // and BlockCount - 1. With BlockCount 5 and Interval 60, that is 240 seconds later.
            DateTime profileHistoryTime = dataRec.StartHistoryTime.AddSeconds(dataRec.Interval * Math.Min(dataRec.BlockCount, dataRec.BlockCount - 1));
            DetectorMeasurement detectorMeasurement;
            // Blocks are added in this order: one overall measurement, then for each of the two
            // channels a spectrum followed by a detector measurement, all sharing
            // profileHistoryTime.
            OverallMeasurement overall = new OverallMeasurement(summary, profileHistoryTime);

            dataRec.AddBlock(overall.HistoryRecordInfo);
            idx += 48;

            var spectras = BytesToStructArray<Spectra_t>(dataRec.Data, idx, 2);
            for (int chan = 0; chan < 2; chan++)
            {
                var spectra = dets[chan].B.Spectra;
                // The spectrum starts with metadata from the channel's detector levels.
                // LoadSpectraData then fills the band values from spectras[chan] and overwrites
                // Weighted, Curve, Filter and PNE with the values stored there.
                var spectraInfo = new SpectraInfo_t { PNE = spectra.PNE, Curve = spectra.Curve, Weighted = spectra.Weighted, Filter = spectra.Filter, Integration = IntegrationMethod.IM_NONE };
                LoadSpectraData(ref spectraInfo, (DetectorId)chan, Spectra_t.NumBands, spectras[chan], IntegrationMethod.IM_NONE);
                var spInfo = new SpectrumInfo(spectraInfo, profileHistoryTime);
                dataRec.AddBlock(spInfo.HistoryRecordInfo);

                detectorMeasurement = new DetectorMeasurement(dets[chan], profileHistoryTime);
                dataRec.AddBlock(detectorMeasurement.HistoryRecordInfo);
                idx += 8;
            }

            //Expanded CPB spectrum only
            var namess = BytesToStructArray<SlmLevels_t>(dataRec.Data, idx, 320);
            idx += 2560;
            var pkChan1 = BytesToStructArray<SlmLevels_t>(dataRec.Data, idx, 320);
            idx += 2560;
            var pkChan2 = BytesToStructArray<SlmLevels_t>(dataRec.Data, idx, 320);

            // The final position comes from the header alone, so the stream ends at bi.pos +
            // bi.len however far idx advanced.
            fs.Seek(bi.pos + bi.len, SeekOrigin.Begin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockDailyNoise(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockGPS(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            int expectedBlockSize = Marshal.SizeOf(typeof(GpsBlock_t));
            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            GpsBlock_t gpsBlock = BytesToStruct<GpsBlock_t>(dataRec.Data, curr - bi.pos);

            // Each valid block becomes one GpsMeasurement added to the record's history.
            GpsMeasurement gps = new GpsMeasurement(gpsBlock);
            dataRec.AddBlock(gps.HistoryRecordInfo);

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockSpectralLn(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;

            int blockSize = Marshal.SizeOf(typeof(SlmLevels_t));
            int expectedBlockSize = 2 * blockSize;

            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmLevels_t[] lev = BytesToStructArray<SlmLevels_t>(dataRec.Data, curr - bi.pos, 2);
           
            // The band values come from XorHelper.XorSpectra applied to both structs' spectra. The
            // second spectrum is passed by ref, so the call may change lev[1]; only lev[0]
            // supplies the metadata.
            var spectraData = XorHelper.XorSpectra(lev[0].B.Spectra.Data, ref lev[1].B.Spectra.Data);

            SpectraInfo_t spectra = new SpectraInfo_t { PNE = lev[0].B.Spectra.PNE, Curve = lev[0].B.Spectra.Curve, Weighted = lev[0].B.Spectra.Weighted, Filter = lev[0].B.Spectra.Filter, Integration = lev[0].B.Spectra.Integration, Data = spectraData };

            // A DL-format block whose five metadata fields are all zero produces no output. Any
            // nonzero field, or a record that is not DL format, writes the spectrum.
            if (dataRec.IsDLFormat && lev[0].B.Spectra.PNE == 0 && lev[0].B.Spectra.Curve == 0 && lev[0].B.Spectra.Weighted == 0 && lev[0].B.Spectra.Filter == 0 && lev[0].B.Spectra.Integration == 0)
            { // this iteration is ok, merge the spectra   
            }
            else
            { // write out the spectra

                var spInfo = new SpectrumInfo(spectra, dataRec.StartDateTime, dataRec.fftIntegration);
                if (dataRec.IncludeSpectralData)
                {
                    // MapStart 0 means "unset", so the first spectrum written stores the current
                    // map position; if that position is itself 0, the next spectrum sets it again.
                    // CurrentMapPos then advances to whatever AddMapHeader returns.
                    if (dataRec.MapStart == 0)
                    {
                        dataRec.MapStart = dataRec.CurrentMapPos;
                    }
                    dataRec.CurrentMapPos = dataRec.AddMapHeader(spInfo.HistoryRecordInfo, dataRec.CurrentMapPos);
                }
            }

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockLegacySpectralLn(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long curr = fs.Position;
            
            int blockSize = Marshal.SizeOf(typeof(SlmLevels_t));
            int expectedBlockSize = 2 * blockSize;

            // A declared length of 48 is treated as the full two-struct size. The closing seek
            // uses the corrected length, so the stream ends at bi.pos + expectedBlockSize rather
            // than at bi.pos + 48.
            if (bi.len == 48)
            {
                bi.len = expectedBlockSize;
            }

            if (bi.len != expectedBlockSize)
            {
                fs.Seek(curr, SeekOrigin.Begin);
                return;
            }

            SlmLevels_t[] lev = BytesToStructArray<SlmLevels_t>(dataRec.Data, curr - bi.pos, 2);

            float[] spectraData = XorHelper.XorSpectra(lev[0].B.Spectra.Data, ref lev[1].B.Spectra.Data);

            SpectraInfo_t spectra = new SpectraInfo_t { PNE = lev[0].B.Spectra.PNE, Curve = lev[0].B.Spectra.Curve, Weighted = lev[0].B.Spectra.Weighted, Filter = lev[0].B.Spectra.Filter, Integration = lev[0].B.Spectra.Integration, Data = spectraData };

            if (dataRec.IsDLFormat && lev[0].B.Spectra.PNE == 0 && lev[0].B.Spectra.Curve == 0 && lev[0].B.Spectra.Weighted == 0 && lev[0].B.Spectra.Filter == 0 && lev[0].B.Spectra.Integration == 0)
            { // this iteration is ok, merge the spectra      

            }
            else
            { // write out the spectra
                // Unlike ProcessBlockSpectralLn, this adds the spectrum as a history block through
                // AddBlock rather than as a map header, and it leaves MapStart and CurrentMapPos
                // unchanged.
                SpectrumInfo spInfo = new SpectrumInfo(spectra, dataRec.StartDateTime, dataRec.fftIntegration);
                if (dataRec.IncludeSpectralData)
                    dataRec.AddBlock(spInfo.HistoryRecordInfo);
            }

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockNoiseFloor(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockWeather(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockCalHistory(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockCalCheckHistory(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockInternal(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEnvPreampInfo(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEnvPreampData(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaL1(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // Requires the exact RAL1_t size. On a mismatch the stream goes to bi.pos + BLK_SIZE
            // and the record keeps its earlier values.
            long blockSize = Marshal.SizeOf(typeof(RAL1_t));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            long curr = fs.Position;

            RAL1_t ral1 = BytesToStruct<RAL1_t>(dataRec.Data, curr - bi.pos);
            
            // The whole struct is kept on the record, and selected fields are also copied to their
            // own properties; RBL1, RCL1 and RDL1 are explicitly converted to int.
            dataRec.RAL1 = ral1;
            dataRec.RBL1 = (int)ral1.RBL1;
            dataRec.RCL1 = (int)ral1.RCL1;
            dataRec.RDL1 = (int)ral1.RDL1;
            dataRec.R8L1 = ral1.R8L1;
            dataRec.R6L1 = ral1.R6L1;
            dataRec.AcP1000000 = ral1.AcP1000000;
            dataRec.Ac = ral1.Ac;
            dataRec.AIn = ral1.AIn;
            dataRec.DnL1 = ral1.DnL1;
            dataRec.DenL1 = ral1.DenL1;

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaL2(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long blockSize = Marshal.SizeOf(typeof(RAL2_t));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            long curr = fs.Position;

            RAL2_t ral2 = BytesToStruct<RAL2_t>(dataRec.Data, curr - bi.pos);


            // Follows the same pattern as ProcessBlockRaL1 for the second set, but with no
            // AcP1000000, Ac or AIn copies.
            dataRec.RAL2 = ral2;
            dataRec.RBL2 = (int)ral2.RBL2;
            dataRec.RCL2 = (int)ral2.RCL2;
            dataRec.RDL2 = (int)ral2.RDL2;
            dataRec.R8L2 = ral2.R8L2;
            dataRec.R6L2 = ral2.R6L2;
            dataRec.DnL2 = ral2.DnL2;
            dataRec.DenL2 = ral2.DenL2;

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaB2(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long blockSize = Marshal.SizeOf(typeof(RAB2_t));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            long curr = fs.Position;

            RAB2_t rab2 = BytesToStruct<RAB2_t>(dataRec.Data, curr - bi.pos);

            // Only the whole struct is stored; no individual fields are copied.
            dataRec.RAB2 = rab2;

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaT2(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long blockSize = Marshal.SizeOf(typeof(RAT2_t));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            long curr = fs.Position;

            RAT2_t rat2 = BytesToStruct<RAT2_t>(dataRec.Data, curr - bi.pos);

            // As with RAB2, only the whole struct is stored on the record.
            dataRec.RAT2 = rat2;

            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaRt60Record(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockRaAbtsLevel(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            long blockSize = Marshal.SizeOf(typeof(SRAAbtsLevelRecord));
            if (bi.len != blockSize)
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            //                                           refers to FFT or OVER or LEVEL records
            long curr = fs.Position;
            // Each valid record becomes one AbtsLevelMeasurement in the history; unlike the RA
            // struct handlers, nothing is stored directly on the record.
            SRAAbtsLevelRecord abtsRecord = BytesToStruct<SRAAbtsLevelRecord>(dataRec.Data, curr - bi.pos);
            AbtsLevelMeasurement abtsMeasurement = new AbtsLevelMeasurement(abtsRecord);
            dataRec.AddBlock(abtsMeasurement.HistoryRecordInfo);
            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockFftOverallSpectraData(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockFftOverallTriggerData(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockSystemMetricsData(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockEventTriggers(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockPTBInfo(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // Only checks that bi.len covers SRAPTBProcessingInfo_t, so longer blocks pass too. It
            // then skips bi.len bytes from the current position without decoding anything.
            if (bi.len < Marshal.SizeOf(typeof(SRAPTBProcessingInfo_t)))
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            fs.Seek(bi.len, SeekOrigin.Current);
        }

     
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessBlockLnConfig(System.IO.FileStream fs, SlmRecord rec, BlockInfo bi)
        {
            // Takes a FileStream rather than a Stream, so other stream types cannot be passed. Any
            // length of at least the LnConfigRecord_t size is accepted.
            if (bi.len < Marshal.SizeOf(typeof(LnConfigRecord_t)))
            {
                fs.Seek(bi.pos + BLK_SIZE, SeekOrigin.Begin);
                return;
            }

            long curr = fs.Position;
            LnConfigRecord_t record = BytesToStruct<LnConfigRecord_t>(rec.Data, curr - bi.pos);
            rec.LastCalibrationOffset = curr + 14; // where CP Levels are [7 longs]
            // CalPressure and the pressure reference both come from the level entry at index 5,
            // using spectrum bands 5 and 6.
            rec.CalPressure = record.Levels[5].Spectra.Data[5];
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4
            // before the enum cast. A result outside the enum's range is not rejected.
            rec.PrReference = (PressureReference)(int)Math.Round(record.Levels[5].Spectra.Data[6]);
            fs.Seek(bi.len - (curr - bi.pos), SeekOrigin.Current);
            return;
        }
                
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessMetaBlock(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi)
        {
            // Skips the payload relative to the current position, so it lands bi.len bytes past
            // wherever the stream is on entry.
            fs.Seek(bi.len, SeekOrigin.Current);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddManifestMetaBlock(System.IO.Stream fs, SlmRecord dataRec, BlockInfo bi, bool unique = true)
        {
            MetaBlockInfo m = null;
            // With unique set, a MetaBlockInfo already recorded at BLK_SIZE before the current
            // position prevents a second one from being added. Either way, the stream skips bi.len
            // bytes.
            if (unique)
            {
                m = dataRec.GetBlock(MetaBlockInfo.BlockLevel, (mbi) => mbi.Offset == fs.Position - BLK_SIZE);
                if (m != null)
                {
                    fs.Seek(bi.len, SeekOrigin.Current);
                    return;
                }
            }
            // The new entry is built from the manufacturing record's manifest, not from the
            // block's bytes.
            m = new MetaBlockInfo(dataRec.ManufacturingRecord.Manifest);
            dataRec.AddBlock(m);
            fs.Seek(bi.len, SeekOrigin.Current);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CorrectSystemSettingsForVersionNumber(SlmRecord dataRec, ref SystemSettings_t settings)
        {
            // For FLOAT and BIG meters, BatteryCapacity is multiplied by 60, and the three
            // fixed-point values are divided by 256, so 768 becomes 3.0. A separator or stability
            // result below 0.001, such as from a stored 0, falls back to 3.0 or 0.5.
            // RemotePressureReference is clamped into 4..32000, so 2 becomes 4 and 40000 becomes
            // 32000.
            if (dataRec.ManufacturingRecord.MeterType == MeterType.FLOAT || dataRec.ManufacturingRecord.MeterType == MeterType.BIG)
            {
                settings.BatteryCapacity *= 60;
                settings.DynamicSeparator = settings.DynamicSeparator / 256.0f;
                if (settings.DynamicSeparator < 0.001)
                    settings.DynamicSeparator = 3.0f;
                settings.StabilityFactor = settings.StabilityFactor / 256.0f;
                if (settings.StabilityFactor < 0.001)
                    settings.StabilityFactor = 0.5f;
                settings.PressureOffset = settings.PressureOffset / 256.0f;
                settings.RemotePressureReference = Math.Max(4, settings.RemotePressureReference);
                settings.RemotePressureReference = Math.Min(32000, settings.RemotePressureReference);
                
            }
            else
            {
                // Other meters multiply BatteryCapacity by 3600 and turn RemotePressureReference
                // into 10000 * 10^((value - 61) / 200 + 1.25), truncated to int. A stored 261
                // gives 200, then 10^2.25 ≈ 177.83, so the result is 1778279.
                settings.BatteryCapacity *= 3600;
                settings.RemotePressureReference -= 61;
                settings.RemotePressureReference = (int)(10000.0 * Math.Pow(10, (settings.RemotePressureReference / 200.0) + 1.25));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CorrectUserPreferencesForVersionNumber(SlmRecord dataRec, ref UserPreferences_t preferences)
        {
            // Only FLOAT and BIG meters change: ImpulsivePass is divided by 256, so 512 becomes
            // 2.0. Other meter types keep the raw value.
            if (dataRec.ManufacturingRecord.MeterType == MeterType.FLOAT || dataRec.ManufacturingRecord.MeterType == MeterType.BIG)
            {
                preferences.ImpulsivePass /= 256.0f;
            }
        }

        /// <summary>
        /// Only index 0 of lev11 and lev13 is read, so both arrays need at least one element. MaxA
        /// takes the first lev11 entry, MaxB the first lev13 entry, and only SealLevel.Max is set
        /// from lev.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExpandSimple(SlmRecord dataRec, ref slm2 allData, SlmLevels_t lev, Level_t[] lev11, Level_t[] lev13)
        {
            allData.MaxA.Min = lev11[0].ftMin;
            allData.MaxA.Max = lev11[0].ftMax;
            allData.MaxA.Int = lev11[0].ftInt;
            allData.MaxA.Leq = lev11[0].ftLeq;
            allData.MaxB.Min = lev13[0].ftMin;
            allData.MaxB.Max = lev13[0].ftMax;
            allData.MaxB.Int = lev13[0].ftInt;
            allData.MaxB.Leq = lev13[0].ftLeq;
            allData.SealLevel.Max = lev.ECold.Max;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExtractDetectorTs(SlmRecord dataRec, SlmLevels_t lev, ref DetectorTs_t Dets)
        {
            if (dataRec.ManufacturingRecord.MeterType == MeterType.FLOAT || dataRec.ManufacturingRecord.MeterType == MeterType.BIG)
            {
                ExtractDetector(dataRec, lev.A.F, ref Dets.A.F);
                ExtractDetector(dataRec, lev.C.F, ref Dets.C.F);
            }
            else
            {
                ExtractDetector(dataRec, lev.A.I, ref Dets.A.I);
                ExtractDetector(dataRec, lev.C.I, ref Dets.C.I);
            }

            ExtractDetector(dataRec, lev.AS, ref Dets.AS);
            ExtractDetector(dataRec, lev.AF, ref Dets.AF);
            ExtractDetector(dataRec, lev.AI, ref Dets.AI);
            ExtractDetector(dataRec, lev.CS, ref Dets.CS);
            ExtractDetector(dataRec, lev.CF, ref Dets.CF);
            ExtractDetector(dataRec, lev.CI, ref Dets.CI);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExtractDetector(SlmRecord dataRec, Level_t lev, ref Detector_t Det)
        {
            Det.Max = lev.Max;
            Det.Min = lev.Min;
            Det.Leq = lev.Leq;
            Det.Sum = lev.Sum;

            Det.LastMin = lev.LastMin;
            Det.LastMax = lev.LastMax;
            Det.LastSum = lev.LastSum;
            Det.LastLeq = lev.LastLeq;

            Det.PeakUnweighted = lev.PkUnWt;
            Det.PeakTime = lev.PkTime;

            Det.MaxTime = lev.MaxTime;
            Det.MinTime = lev.MinTime;

            // Clone gives Det its own array, so later changes to lev.OverTimes do not show through
            // Det. A null OverTimes throws here.
            Det.OverTimes = (uint[])lev.OverTimes.Clone();
            
        }

        /// <summary>
        /// Converts the first bandCount stored values into spectraInfo.Data with
        /// DoseHelper.LogToFloat, so Data must already hold at least bandCount elements. The
        /// integration argument replaces the stored one, while Weighted, Curve, Filter and PNE are
        /// taken from storedSpectra.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LoadSpectraData(ref SpectraInfo_t spectraInfo, DetectorId detector, int bandCount, Spectra_t storedSpectra, IntegrationMethod integration)
        {
            for (int i = 0; i < bandCount; i++)
            {
                spectraInfo.Data[i] = DoseHelper.LogToFloat(storedSpectra.Data[i]);
            }

            spectraInfo.Weighted = storedSpectra.Weighted;
            spectraInfo.Curve = storedSpectra.Curve;
            spectraInfo.Filter = storedSpectra.Filter;
            spectraInfo.Integration = integration;

            if (storedSpectra != null)
            {
                spectraInfo.PNE = storedSpectra.PNE;
            }
        }

    }
}
