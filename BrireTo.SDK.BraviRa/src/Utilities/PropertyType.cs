namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Properties a meter answers for over HTTP ("/query?command=" and the name).
    /// </summary>
    public enum PropertyType
    {
        State
    }
}
