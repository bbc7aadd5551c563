using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One measurement record read from a meter data file, whatever the meter family. The file
    /// and project views, the translators and the agency check all work through this contract.
    /// </summary>
    public interface ILDRecord
    {
        #region file and instrument

        string DataFileName { get; set; }

        string FilePath { get; set; }

        long FileSize { get; set; }

        long LastModifiedTime { get; set; }

        string UniqueFileId { get; set; }

        /// <summary>
        /// Id of the file on the meter; the file index links it to the local file name.
        /// </summary>
        int DeviceFileId { get; }

        uint SequenceId { get; set; }

        string Model { get; set; }

        /// <summary>
        /// Model name shown to the user, also part of the key of a record's cached view model.
        /// </summary>
        string ModelName { get; }

        string SerialNumber { get; set; }

        string FwVersion { get; set; }

        string HwVersion { get; set; }

        MeterType MeterType { get; set; }

        uint PurOptions { get; set; }

        PTBInfo_t PTBInfo { get; set; }

        string PreampName { get; set; }

        /// <summary>
        /// False once the record was removed from the project; only active records are shown.
        /// </summary>
        bool IsActive { get; }

        #endregion

        #region general information

        string User { get; set; }

        string Location { get; set; }

        string JobDescription { get; set; }

        string GenInfoNote { get; set; }

        int UserRow { get; set; }

        int LocationRow { get; set; }

        int JobDescriptionRow { get; set; }

        int NoteRow { get; set; }

        int IssueRow { get; set; }

        IList<string> Issues { get; }

        #endregion

        #region measurement summary

        string Metric1Type { get; set; }

        float Metric1Level { get; set; }

        /// <summary>
        /// Overall equivalent level of the measurement.
        /// </summary>
        float Leq { get; }

        uint StartTimeSeconds { get; set; }

        uint RunTimeSeconds { get; set; }

        /// <summary>
        /// Start of the measurement; records are matched and sorted on it.
        /// </summary>
        long Time_Start { get; }

        int NumEvents { get; set; }

        int NumOverloads { get; set; }

        int SkipThreshold { get; set; }

        bool TmsEnabled { get; }

        long GetTimeHistoryTimestamp(int entryNum);

        /// <summary>
        /// The record's event settings, read by name (for example the Ln statistics set-up).
        /// </summary>
        EventInfo GetEvent();

        #endregion

        #region parse state and limits

        bool ParseErrorOccurred { get; }

        ParseError ParseErrors { get; set; }

        float[] NFUnderRangeLimitsRms { get; set; }

        float[] NFUnderRangeLimitsPeak { get; set; }

        float[] NFUnderNoiseFloor { get; set; }

        float[] UnderRangeLimitsOctave { get; set; }

        float[] UnderRangeLimitsThirdOctave { get; set; }

        float[] NoiseFloorOctave { get; set; }

        float[] NoiseFloorThirdOctave { get; set; }

        float NFOverload { get; set; }

        #endregion

        #region approval data

        /// <summary>
        /// Measurement-system part of the record: parse flags, model string and microphone
        /// sensitivities.
        /// </summary>
        SoundRecord SoundRecord { get; }

        /// <summary>
        /// Calibration state bits; a record with none of the calibration bits set was not
        /// calibrated.
        /// </summary>
        uint CalBits { get; }

        /// <summary>
        /// Meter time (seconds) of the last calibration, if the record holds one.
        /// </summary>
        uint? DateRecord { get; }

        FirmwareInfo FWRecord { get; }

        RecordHeaderInfo HeaderRecord { get; }

        int SealState { get; }

        uint SealStateFlags { get; }

        #endregion

        void UpdateChartInfo(JObject info);

        void SetPreampName();
    }
}
