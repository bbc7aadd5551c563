namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Category named by MeterCategoryAttribute.
    /// </summary>
    public enum MeterCategory
    {
    }
}
