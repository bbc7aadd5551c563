namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The "type" of a message a server or script sends.
    /// </summary>
    public enum MessageType
    {
        Response,
        Notification,
        Error
    }
}
