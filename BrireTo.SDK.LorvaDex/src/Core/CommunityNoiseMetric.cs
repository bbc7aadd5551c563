namespace BrireTo.SDK.LorvaDex.Core
{
    // must be in the same order as MinidspUI/Common/CommNoiseMetric.h
    public enum CommunityNoiseMetric
    {
        /// <summary>
        /// Ordinals must match the native CommNoiseMetric header position by position.
        /// </summary>
        ldn,
        ldnDay,
        ldnNight,
        lden,
        ldenDay,
        ldenEvening,
        ldenNight
    }
}
