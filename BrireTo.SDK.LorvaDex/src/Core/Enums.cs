namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Explicit values keep each number fixed if members are reordered.
    /// </summary>
    public enum AudCalErrorCode
    {
        Success = 0,
        Error = 1,
        NoData = 2,
        VersionMismatch = 3,
        /// <summary>
        /// A response that carries a message in place of a result.
        /// </summary>
        MESSAGE = 4,
        NONE = Success,
        NoError = Success
    }

    /// <summary>
    /// Unknown is 0, so it is the default value.
    /// </summary>
    public enum AudioStreamKillCause
    {
        Unknown,
        SettingsChanged,
        StreamEndedNicely,
        StreamEndedBadly,
        ConnectionClosed
    }

    public enum AutoOpenFile
    {
        Always,
        Prompt,
        Never,
    }
}
