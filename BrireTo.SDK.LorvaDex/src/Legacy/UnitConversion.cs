namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Unit system of a record.
    /// </summary>
    public enum UnitConversion
    {
    }
}
