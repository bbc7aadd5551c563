namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Collections.Generic;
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
        /// A message sent by a sender under a name, about a target object.
        /// </summary>
        public MessagePayload(object sender, string messageName, object target)
        {
            Sender = sender;
            MessageName = messageName;
            Target = target;
        }

        public object Sender { get; }

        public string MessageName { get; }

        /// <summary>
        /// What the message is about: a JSON list, a file node, a set of values.
        /// </summary>
        public object Target { get; }

        /// <summary>
        /// Further values that go with the message, by name.
        /// </summary>
        public IDictionary<string, object> Payload { get; } = new Dictionary<string, object>();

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
