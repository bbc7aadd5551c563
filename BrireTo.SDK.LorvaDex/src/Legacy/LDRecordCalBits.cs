namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Masks of a record's calibration bits (ILDRecord.CalBits).
    /// </summary>
    public static class LDRecordCalBits
    {
        /// <summary>
        /// The calibration word: a record with none of these bits set was not calibrated.
        /// </summary>
        public const uint MaskWord = 0x0000_FFFF;
    }
}
