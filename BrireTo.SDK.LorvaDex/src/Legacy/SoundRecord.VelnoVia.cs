namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Measurement-system part of a record that the agency approval check reads: the parse error
    /// word, the model, the agency and the microphone sensitivities.
    /// </summary>
    public partial class SoundRecord
    {
        /// <summary>
        /// Parse error word; see LDRecordSoundFlags for its masks.
        /// </summary>
        public uint PtbParseErrors { get; set; }

        /// <summary>
        /// Full model string of the meter that wrote the record.
        /// </summary>
        public string ModelString { get; set; } = string.Empty;

        /// <summary>
        /// Three-bit code of the agency the meter was approved under; its values are those of
        /// Agency.
        /// </summary>
        public byte AgencyCode { get; set; }

        /// <summary>
        /// Certified microphone sensitivity stored in the meter, in dB.
        /// </summary>
        public float StoredMicSensitivity_dB { get; set; }

        /// <summary>
        /// Correction to the stored sensitivity found by the last calibration, in dB.
        /// </summary>
        public float MeasMicSensCorrection_dB { get; set; }
    }
}
