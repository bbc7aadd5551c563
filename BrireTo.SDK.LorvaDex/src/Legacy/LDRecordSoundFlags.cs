namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Masks of the parse error word of a record's measurement system part
    /// (SoundRecord.PtbParseErrors): a set bit marks that part of the record as unreliable.
    /// </summary>
    public static class LDRecordSoundFlags
    {
        /// <summary>Microphone sensitivity could not be read.</summary>
        public const uint SENS_MASK = 0x0000_0001;

        /// <summary>Installed options could not be read.</summary>
        public const uint OPT_MASK = 0x0000_0002;

        /// <summary>Firmware version could not be read.</summary>
        public const uint FW_MASK = 0x0000_0004;

        /// <summary>Hardware version could not be read.</summary>
        public const uint HW_MASK = 0x0000_0008;

        /// <summary>Microphone information could not be read.</summary>
        public const uint MIC_MASK = 0x0000_0010;

        /// <summary>Microphone correction could not be read.</summary>
        public const uint MC_MASK = 0x0000_0020;

        /// <summary>Measurement mode could not be read.</summary>
        public const uint MODE_MASK = 0x0000_0040;

        /// <summary>Preamplifier could not be read.</summary>
        public const uint PRE_MASK = 0x0000_0080;
    }
}
