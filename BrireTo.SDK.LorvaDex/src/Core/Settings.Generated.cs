/*
 * Setting enums, each with its values fixed explicitly as int. Many carry DisplayString or
 * ShortDisplayString attributes that give the text for each choice. The file also defines a
 * detector level struct that converts to a byte image.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    public enum CorrSelect : int
    {
        /// <summary>
        /// Here the display text is the first attribute argument, not the Name property.
        /// </summary>
        [DisplayString("GIDS_none", DisplayStringType.DisplayString)]
        CORR_NONE = 0,

        [DisplayString("FF:FF", DisplayStringType.DisplayString)]
        CORR_FF_FF = 1,

        [DisplayString("FF:RI", DisplayStringType.DisplayString)]
        CORR_FF_RI = 2,

        [DisplayString("2116 FF:RI", DisplayStringType.DisplayString)]
        CORR_2116_FF_RI = 3,

        /// <summary>
        /// Uses its own display text, distinct from CORR_2116_FF_RI, so the two can be told apart on
        /// screen.
        /// </summary>
        [DisplayString("2116 FF:FF", DisplayStringType.DisplayString)]
        CORR_2116_FF_FF = 4,

        [DisplayString("2116 FF:90", DisplayStringType.DisplayString)]
        CORR_2116_FF_90 = 5,
    }

    /// <summary>
    /// Uses the same numbers as DetectorSelect, and each value also has a one-letter short label.
    /// </summary>
    public enum DetectorSelect_t : int
    {
        [DisplayString("", DisplayStringType.DisplayString, Name = "Impulse")]
        [ShortDisplayString("", Name = "I")]
        DETECTOR_IMPL = 0,

        [DisplayString("", DisplayStringType.DisplayString, Name = "Fast")]
        [ShortDisplayString("", Name = "F")]
        DETECTOR_FAST = 1,

        [DisplayString("", DisplayStringType.DisplayString, Name = "Slow")]
        [ShortDisplayString("", Name = "S")]
        DETECTOR_SLOW = 2,

        [DisplayString("", DisplayStringType.DisplayString, Name = "Linear")]
        [ShortDisplayString("", Name = "L")]
        DETECTOR_LINEAR = 3,
    }

    /// <summary>
    /// Stores a code from 0 to 2, not the scale itself: SF150 is stored as 2.
    /// </summary>
    public enum DisplayScaleFactor : int
    {
        SF100 = 0,
        SF125 = 1,
        SF150 = 2,
    }

    /// <summary>
    /// Alarm sources 0 to 9. For dose, TWA and LEPD, the projected and measured variants sit next
    /// to each other.
    /// </summary>
    public enum DosAlarmSrc_t : int
    {
        ALARM_SRC_PROJ_DOSE = 0,
        ALARM_SRC_DOSE = 1,
        ALARM_SRC_PROJ_TWA = 2,
        ALARM_SRC_TWA = 3,
        ALARM_SRC_PROJ_LEPD = 4,
        ALARM_SRC_LEPD = 5,
        ALARM_SRC_LAEQ = 6,
        ALARM_SRC_LAVG = 7,
        ALARM_SRC_LCPEAK = 8,
        ALARM_SRC_LZPEAK = 9,
    }

    /// <summary>
    /// Codes index the auto-off choices: AUTO_OFF_60MIN is stored as 4, not 60.
    /// </summary>
    public enum DosAutoOff_t : int
    {
        AUTO_OFF_NEVER = 0,
        AUTO_OFF_5MIN = 1,
        AUTO_OFF_10MIN = 2,
        AUTO_OFF_30MIN = 3,
        AUTO_OFF_60MIN = 4,
    }

    /// <summary>
    /// Codes index the periods: DTH_PERIOD_60S is stored as 4, so convert through the member, not
    /// the number.
    /// </summary>
    public enum DosTimeHistPeriod_t : int
    {
        [DisplayString("", DisplayStringType.DisplayString, Name = "1 s")]
        DTH_PERIOD_1S = 0,

        [DisplayString("", DisplayStringType.DisplayString, Name = "5 s")]
        DTH_PERIOD_5S = 1,

        [DisplayString("", DisplayStringType.DisplayString, Name = "15 s")]
        DTH_PERIOD_15S = 2,

        [DisplayString("", DisplayStringType.DisplayString, Name = "30 s")]
        DTH_PERIOD_30S = 3,

        [DisplayString("", DisplayStringType.DisplayString, Name = "60 s")]
        DTH_PERIOD_60S = 4,
    }

    /// <summary>
    /// Dose presets 0 to 4, with Custom at 5 last.
    /// </summary>
    public enum DoseConfig : int
    {
        OSHA_PEL = 0,
        OSHA_HC = 1,
        ACGIH = 2,
        NIOSH = 3,
        ISO_9612 = 4,
        Custom = 5,
    }

    /// <summary>
    /// Mirrors DoseMode_t value for value, Dose and ISO as 0 and 1, so a cast between the two keeps
    /// the meaning.
    /// </summary>
    public enum DoseMode : int
    {
        Dose = 0,
        ISO = 1,
    }

    public enum DoseMode_t : int
    {
        DOSE_MODE_DOSE = 0,
        DOSE_MODE_ISO = 1,
    }

    /// <summary>
    /// An index, not the dB step: dose_ex_rate_5dB is 2.
    /// </summary>
    public enum ExchangeRateId_t : int
    {
        dose_ex_rate_3dB = 0,
        dose_ex_rate_4dB = 1,
        dose_ex_rate_5dB = 2,
        dose_ex_rate_6dB = 3,
    }

    /// <summary>
    /// Weightings A, C and Z are 0, 1 and 2, each with a one-letter display name.
    /// </summary>
    public enum FreqWeighting_t : int
    {
        [DisplayString("", DisplayStringType.DisplayString, Name = "A")]
        FREQWT_A = 0,

        [DisplayString("", DisplayStringType.DisplayString, Name = "C")]
        FREQWT_C = 1,

        [DisplayString("", DisplayStringType.DisplayString, Name = "Z")]
        FREQWT_Z = 2,
    }

    /// <summary>
    /// Byte-convertible detector levels: a peak LevelTs_t first, then the detector array laid out
    /// inline.
    /// </summary>
    [System.Serializable]
    public struct DetectorTs2_t : Interface.ISupportByteArrayConversion
    {
        public Legacy.LevelTs_t peak;

        /// <summary>
        /// The array is sized by SizeConst to four LevelTs_t entries in the marshaled layout.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Legacy.LevelTs_t[] detector;
    }
}
