namespace BrireTo.SDK.VelveDor.Utility
{
    /// <summary>
    /// How many entries of a list may be selected.
    /// </summary>
    public enum SelectMode
    {
        None,
        Single,
        Multiple
    }
}
