namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Which status a meter model refreshes.
    /// </summary>
    public enum StatusInfo
    {
    }
}
