namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Kind of measurement a sound level meter record holds; interval records place the pre-dose
    /// data relative to the interval blocks.
    /// </summary>
    public enum MetricType
    {
        NONE,
        INTERVAL
    }
}
