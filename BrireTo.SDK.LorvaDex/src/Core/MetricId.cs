namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Identifies a metric of a meter data file.
    /// </summary>
    public enum MetricId
    {
    }
}
