using System;
using System.Globalization;
using System.Linq;

using LDStrings;

using BrireTo.SDK.LorvaDex.Core;

using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// The metrics a Spartan record holds, and the level arithmetic the modified overall section
    /// is recalculated with.
    /// </summary>
    public partial class SpartanRecord
    {
        /// <summary>
        /// Ln levels the Ln data holds per configuration (percentiles 1 to 19).
        /// </summary>
        private const int LnValuesPerConfig = 19;

        /// <summary>
        /// Hours of exposure at the criterion level that make a dose of 100 %.
        /// </summary>
        private const double DoseCriterionHours = 8.0;

        /// <summary>
        /// Limits of the text fields the meta record keeps.
        /// </summary>
        private static class MetaRecord
        {
            /// <summary>
            /// User, location, job description and general note: at most 255 characters, the most
            /// a one-byte length can give.
            /// </summary>
            public static readonly (int Min, int Max) UserLocationJobAndGeneralNoteLength = (0, SlmConstants.MaxStringSize_);
        }

        #region Metrics the record holds

        // Broadband levels: the time history carries the metric and holds a valid value of it.
        public bool HasLAeq => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LAeq, entry => entry.LAeq);

        public bool HasLZeq => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LZeq, entry => entry.LZeq);

        public bool HasLCeq => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LCeq, entry => entry.LCeq);

        public bool HasLAsmax => TimeHistoryHolds(_timeHistoryMetricFlagsB2, TimeHistoryMetricFlags_B2.LAS, entry => entry.LasMax);

        public bool HasLAsmin => TimeHistoryHolds(_timeHistoryMetricFlagsB2, TimeHistoryMetricFlags_B2.LAS, entry => entry.LasMin);

        public bool HasLCsmax => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LCF, entry => entry.LcsMax);

        public bool HasLCsmin => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LCF, entry => entry.LcsMin);

        public bool HasLZsmax => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LZF, entry => entry.LzsMax);

        public bool HasLZsmin => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LZF, entry => entry.LzsMin);

        public bool HasLApkMax => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LApk, entry => entry.LAPK);

        public bool HasLCPkMax => TimeHistoryHolds(_timeHistoryMetricFlagsB3, TimeHistoryMetricFlags_B3.LCPK, entry => entry.LCPK);

        public bool HasLZPkMax => TimeHistoryHolds(_timeHistoryMetricFlags, TimeHistoryMetricFlags.LZpk, entry => entry.LZPK);

        public bool HasQHeight => TimeHistoryHolds(_timeHistoryMetricFlagsB3, TimeHistoryMetricFlags_B3.BLANKED, entry => entry.PSPL);

        public bool HasDose => TimeHistoryHolds(_timeHistoryMetricFlagsB4, TimeHistoryMetricFlags_B4.PEL_DOSE, entry => entry.PEL_DOSE);

        /// <summary>
        /// A dose rate is the dose over the time it was gathered, so the record holds one whenever
        /// it holds the dose.
        /// </summary>
        public bool HasDoseRate => HasDose;

        public bool HasTwa => TimeHistoryHolds(_timeHistoryMetricFlagsB4, TimeHistoryMetricFlags_B4.TWA_DOSE, entry => entry.TWA_DOSE);

        /// <summary>
        /// The time history carries the sound exposure and holds at least one entry.
        /// </summary>
        public bool HasSEF => _timeHistoryMetricFlags.HasFlag(TimeHistoryMetricFlags.SEF) && _timeHistory != null && _timeHistory.Count > 0;

        // Ln levels: the Ln data holds a valid level for the configuration, in configuration order.
        public bool HasLnOne100Ms => LnDataHolds(0);

        public bool HasLnOne => LnDataHolds(1);

        public bool HasLnTwo => LnDataHolds(2);

        public bool HasLnThree => LnDataHolds(3);

        public bool HasLnFourFiftySeven => LnDataHolds(4);

        public bool HasLnFive => LnDataHolds(5);

        // Spectra: the octave part is the first 12 bins of the 48, the third-octave part the 36
        // after them.
        public bool HasMaxSpectrum12 => SpectrumHolds(_obaData.max, 0, SpartanConstants.Num821OctaveBins);

        public bool HasMaxSpectrum48 => SpectrumHolds(_obaData.max, SpartanConstants.Num821OctaveBins, SpartanConstants.Num821ThirdBins);

        public bool HasLeqSpectrum12 => SpectrumHolds(_obaData.leq, 0, SpartanConstants.Num821OctaveBins);

        public bool HasLeqSpectrum48 => SpectrumHolds(_obaData.leq, SpartanConstants.Num821OctaveBins, SpartanConstants.Num821ThirdBins);

        /// <summary>
        /// The octave band profile holds at least one valid level.
        /// </summary>
        public bool HasOBAProfileData => _profileData != null && _profileData.Any(IsValidLevel);

        /// <summary>
        /// The session log keeps a start and an end entry per session, so more than two entries
        /// are more than one session.
        /// </summary>
        public bool HasMultipleSessions => _sessionLog != null && _sessionLog.Count > 2;

        #endregion

        /// <summary>
        /// A level that is a measurement: not NaN, above the invalid-measurement value and below
        /// the largest number a minimum search starts from.
        /// </summary>
        private static bool IsValidLevel(float level)
        {
            return !float.IsNaN(level) && level > SPLConstants.INVALID_MEAS_FLOAT && level < float.MaxValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool TimeHistoryHolds<T>(T flags, T flag, Func<TimeHistoryEntry_t, float> metric) where T : struct, Enum
        {
            return flags.HasFlag(flag) && _timeHistory != null && _timeHistory.Any(entry => IsValidLevel(metric(entry)));
        }

        /// <summary>
        /// The Ln data holds a valid level in the block of the given configuration; LnCfgIndex
        /// names the configuration of each block.
        /// </summary>
        private bool LnDataHolds(int lnConfig)
        {
            if (_lnData.LnCfgIndex == null || _lnData.Ln == null)
                return false;

            var block = Array.IndexOf(_lnData.LnCfgIndex, lnConfig);
            return block >= 0 && _lnData.Ln.Skip(block * LnValuesPerConfig).Take(LnValuesPerConfig).Any(IsValidLevel);
        }

        private static bool SpectrumHolds(float[] bins, int first, int count)
        {
            return bins != null && bins.Skip(first).Take(count).Any(IsValidLevel);
        }

        #region Modified section arithmetic

        /// <summary>
        /// Readies a level slot for a new accumulation: a level that is no measurement (the
        /// largest-number start of a minimum, NaN or below the invalid value) becomes
        /// INVALID_MEAS_FLOAT, and the seconds the slot covers go back to zero, so the next sample
        /// starts it over.
        /// </summary>
        private static void SanitizeMin(ref LevelTs_t slot)
        {
            if (!IsValidLevel(slot.level))
                slot.level = SPLConstants.INVALID_MEAS_FLOAT;
            slot.timestamp = 0;
        }

        /// <summary>
        /// Total reset of a peak detector: no seconds covered and the level at the largest number,
        /// the start of a minimum search.
        /// </summary>
        private static void ResetDetector(ref ModifiedDataSpartan_t.PeakDetect detector)
        {
            detector.Level.level = float.MaxValue;
            detector.Level.timestamp = 0;
        }

        /// <summary>
        /// Adds one time-history sample energetically into a level slot. The slot keeps the energy
        /// average of the samples it took in level and the seconds they cover in timestamp, so
        /// the new level is 10 log10 of the time-weighted sum of 10^(L/10) over the seconds
        /// covered. The sample counts for runLength seconds (one where the entry gives no length).
        /// A flag not set in flags or a sample that is no measurement leaves the slot as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AccumulateLevel<T>(float level, uint runLength, T flags, T flag, ref LevelTs_t slot) where T : struct, Enum
        {
            if (!flags.HasFlag(flag) || !IsValidLevel(level))
                return;

            double seconds = runLength > 0 ? runLength : 1;
            double covered = IsValidLevel(slot.level) ? slot.timestamp : 0;
            double energy = covered > 0 ? covered * Math.Pow(10.0, slot.level / 10.0) : 0.0;

            energy += seconds * Math.Pow(10.0, level / 10.0);
            covered += seconds;

            slot.level = (float)(10.0 * Math.Log10(energy / covered));
            slot.timestamp = covered >= uint.MaxValue ? uint.MaxValue : (uint)covered;
        }

        /// <summary>
        /// Dose, in percent, of one sample period (_invertSampleRate seconds) at level: the period
        /// over the 8-hour criterion time, doubled for every exchangeRate dB above the criterion
        /// level (the measurement's criterion, or the 90 dB hearing-conservation criterion where
        /// the settings hold none). No dose for an exchange rate of zero or less, or for a level
        /// that is no measurement.
        /// </summary>
        private float dose(float level, int exchangeRate)
        {
            if (exchangeRate <= 0 || !IsValidLevel(level))
                return 0f;

            double criterion = _measSettings.criterion > 0 ? _measSettings.criterion : SpartanConstants.OshaHcCriterionLevel;
            double allowedSeconds = DoseCriterionHours * LDConstants.SecondsPerHour;
            return (float)(100.0 * _invertSampleRate / allowedSeconds * Math.Pow(2.0, (level - criterion) / exchangeRate));
        }

        #endregion

        #region Local time

        /// <summary>
        /// The time seconds after epoch, at the UTC offset timeZone has on that date. timeZone is
        /// a system time zone id or an offset from UTC ("+02:00", "-7", "UTC+5:30"); a text that is
        /// neither, or none, reads as UTC.
        /// </summary>
        private static DateTimeOffset GetLocalDateTime(DateTime epoch, long seconds, string timeZone)
        {
            var utc = DateTime.SpecifyKind(epoch, DateTimeKind.Utc).AddSeconds(seconds);
            var offset = GetUtcOffset(utc, timeZone);
            return new DateTimeOffset(DateTime.SpecifyKind(utc + offset, DateTimeKind.Unspecified), offset);
        }

        private static readonly string[] s_offsetFormats = { @"h\:mm", @"hh\:mm" };

        private static TimeSpan GetUtcOffset(DateTime utc, string timeZone)
        {
            var zone = timeZone?.Trim('\0', ' ');
            if (string.IsNullOrEmpty(zone))
                return TimeSpan.Zero;

            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(zone).GetUtcOffset(utc);
            }
            catch (TimeZoneNotFoundException)
            {
                // not a zone id: read it as an offset below
            }
            catch (InvalidTimeZoneException)
            {
                // the zone's data cannot be read: read the text as an offset below
            }

            if (zone.StartsWith("UTC", StringComparison.OrdinalIgnoreCase) || zone.StartsWith("GMT", StringComparison.OrdinalIgnoreCase))
                zone = zone.Substring(3).Trim();
            if (zone.Length == 0)
                return TimeSpan.Zero;

            var sign = zone[0] == '-' ? -1 : 1;
            var digits = zone.TrimStart('+', '-');
            TimeSpan magnitude;
            if (int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out var hours))
                magnitude = TimeSpan.FromHours(hours);
            else if (!TimeSpan.TryParseExact(digits, s_offsetFormats, CultureInfo.InvariantCulture, out magnitude))
                return TimeSpan.Zero;

            // DateTimeOffset takes whole minutes up to 14 hours either way
            var offset = TimeSpan.FromMinutes(sign * Math.Floor(magnitude.TotalMinutes));
            return offset.Duration() <= TimeSpan.FromHours(14) ? offset : TimeSpan.Zero;
        }

        #endregion

        /// <summary>
        /// Writes the modified overall section (version 2 of the overall data) as JSON properties:
        /// the run time, the duration the section stands for, and each level of the section that
        /// the record holds and that is a measurement, under its metric name.
        /// </summary>
        private static class ParseOverallDataV2
        {
            private const string RunTimeProperty = "RunTime";
            private const string DurationProperty = "Duration";

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static void WriteModOverallDataV2(JsonWriter writer, ModifiedDataSpartan_t data, uint runTimeSeconds, SpartanRecord record, uint duration)
            {
                writer.WritePropertyName(RunTimeProperty);
                writer.WriteValue(runTimeSeconds);
                writer.WritePropertyName(DurationProperty);
                writer.WriteValue(duration);

                WriteLevel(writer, record.HasLAeq, StandardMetrics.LAeq, data.LAeq);
                WriteLevel(writer, record.HasLCeq, StandardMetrics.LCeq, data.LCeq);
                WriteLevel(writer, record.HasLZeq, StandardMetrics.LZeq, data.LZeq);

                WriteLevel(writer, record.HasLAsmax, StandardMetrics.LAFmax, data.LAFmax);
                WriteLevel(writer, record.HasLAsmin, StandardMetrics.LAFmin, data.LAFmin);
                WriteLevel(writer, record.HasLCsmax, StandardMetrics.LCF, data.LCFmax);
                WriteLevel(writer, record.HasLCsmin, StandardMetrics.LCFmin, data.LCFmin);
                WriteLevel(writer, record.HasLZsmax, StandardMetrics.LZF, data.LZFmax);
                WriteLevel(writer, record.HasLZsmin, StandardMetrics.LZFmin, data.LZFmin);

                WriteLevel(writer, record.HasLApkMax, StandardMetrics.LApk, data.LapkMaxDetect.Level);
                WriteLevel(writer, record.HasLCPkMax, StandardMetrics.LCPk, data.LcpkMaxDetect.Level);
                WriteLevel(writer, record.HasLZPkMax, StandardMetrics.LZpk, data.LzpkMaxDetect.Level);

                // The section keeps one Ln level; it is named after the first Ln metric the record holds.
                var lnMetric = record.HasLnThree ? StandardMetrics.LYN22
                    : record.HasLnFourFiftySeven ? StandardMetrics.LYN57
                    : record.HasLnFive ? StandardMetrics.LYN85
                    : null;
                WriteLevel(writer, lnMetric != null, lnMetric, data.Ln);

                WriteLevel(writer, record.HasQHeight, StandardMetrics.PSPL, data.PSPL);
                WriteLevel(writer, record.HasDose, StandardMetrics.Dose, data.Dose);
                WriteLevel(writer, record.HasDoseRate, StandardMetrics.DoseRate, data.DoseRate);
                WriteLevel(writer, record.HasTwa, StandardMetrics.Twa, data.Twa);
                WriteLevel(writer, record.HasSEF, StandardMetrics.SEF, data.SEF);
            }

            private static void WriteLevel(JsonWriter writer, bool holds, string metric, LevelTs_t value)
            {
                if (!holds || !IsValidLevel(value.level))
                    return;

                writer.WritePropertyName(metric);
                writer.WriteValue(value.level);
            }
        }
    }
}
