namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Validity of the overall data: a block that was never read has no start time.
    /// </summary>
    public partial struct OverallDataSpartan_t
    {
        public bool IsValid => startTime != 0;
    }
}
