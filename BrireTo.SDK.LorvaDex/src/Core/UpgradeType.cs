namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Kind of upgrade applied to a meter.
    /// </summary>
    public enum UpgradeType
    {
    }
}
