namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Errors found while parsing a record or a service reply.
    /// </summary>
    public enum ParseError
    {
    }
}
