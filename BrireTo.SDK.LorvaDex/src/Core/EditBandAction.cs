namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Action applied when editing a band.
    /// </summary>
    public enum EditBandAction
    {
        Offset,
        Exclude,
        Remove,
        /// <summary>
        /// A band newly added.
        /// </summary>
        Add,
        /// <summary>
        /// No action yet.
        /// </summary>
        None
    }
}
