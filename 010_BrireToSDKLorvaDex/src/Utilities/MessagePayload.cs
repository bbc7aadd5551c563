namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Payload to send Notifications
    /// </summary>
    public class MessagePayload
    {
        /// <summary>
        /// The notification
        /// </summary>
        private readonly string _notification;

        /// <summary>
        /// The message
        /// </summary>
        private readonly string _message;

        /// <summary>
        /// The message object
        /// </summary>
        private readonly object _messageObj;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagePayload" /> class.
        /// </summary>
        /// <param name="notification">The notification.</param>
        public MessagePayload(string notification)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagePayload" /> class.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <param name="message">The message.</param>
        public MessagePayload(string notification, string message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagePayload" /> class.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <param name="messageObj">The message object.</param>
        public MessagePayload(string notification, object messageObj)
        {
        }

        /// <summary>
        /// Gets the notification.
        /// </summary>
        /// <value>The notification.</value>
        public string Notification { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; }

        /// <summary>
        /// Gets the message object.
        /// </summary>
        /// <value>The message object.</value>
        public object MessageObj { get; }
    }
}
