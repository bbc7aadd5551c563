namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Frequency pre-weighting set in the user preferences of a sound level meter record, stored
    /// as the meter's number for it.
    /// </summary>
    public enum PreWeightingEnum
    {
    }
}
