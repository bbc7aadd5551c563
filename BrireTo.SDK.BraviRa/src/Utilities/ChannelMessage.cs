namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Field names of messages on the JSON channel.
    /// </summary>
    public static class ChannelMessage
    {
        /// <summary>
        /// Field of an answer that a script produced: it holds the real message as JSON text.
        /// </summary>
        public const string FROM_SCRIPT = "fromScript";

        public const string MESSAGE_ID = "messageId";
    }
}
