namespace BrireTo.SDK.TelvoTec
{
    /// <summary>
    /// Result of parsing a file; higher values are worse outcomes.
    /// </summary>
    public enum ParseResult
    {
        /// <summary>
        /// Default value, meaning parsing has not produced a result yet.
        /// </summary>
        NoResult        = 0,
        /// <summary>
        /// Parsing succeeded
        /// </summary>
        Success         = 1,
        /// <summary>
        /// Unrecognized file header
        /// </summary>
        BadFileHeader   = 2,
        /// <summary>
        /// More or less harmless error
        /// </summary>
        ParseError      = 3,
        /// <summary>
        /// BAD. Dump this file, its junk
        /// </summary>
        CriticalError   = 4
    }
}
