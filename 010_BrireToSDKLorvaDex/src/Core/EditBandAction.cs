namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Action applied when editing a band.
    /// </summary>
    public enum EditBandAction
    {
        Offset,
        Exclude,
        Remove
    }
}
