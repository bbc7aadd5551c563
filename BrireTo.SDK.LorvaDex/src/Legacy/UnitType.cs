namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Unit of a time history option or item.
    /// </summary>
    public enum UnitType
    {
    }
}
