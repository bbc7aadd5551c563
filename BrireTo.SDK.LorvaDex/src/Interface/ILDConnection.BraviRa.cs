namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Identity of a connection in log messages.
    /// </summary>
    public partial interface ILDConnection
    {
        /// <summary>
        /// Text that names the meter behind the connection in log messages.
        /// </summary>
        string LDIdentifier { get; }
    }
}
