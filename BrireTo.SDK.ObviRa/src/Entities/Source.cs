namespace BrireTo.SDK.ObviRa.Entities
{
    /// <summary>
    /// Where a result file came from.
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// A file found in the folder with no record saved for it.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// A measurement file saved from a meter's record.
        /// </summary>
        MicDat = 1
    }
}
