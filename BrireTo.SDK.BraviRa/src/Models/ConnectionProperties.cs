using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// The envelope of a connection-server message: which session or beacon it comes from and its
    /// body.
    /// </summary>
    public class ConnectionProperties
    {
        /// <summary>
        /// Id of the session or beacon the message comes from; null when it names none.
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// The body ("message"), or the message itself when it carries its command directly;
        /// null when it has neither.
        /// </summary>
        public JObject MessageBody { get; private set; }

        public static ConnectionProperties FromJObject(JObject message)
        {
            var properties = new ConnectionProperties();
            if (message == null)
            {
                return properties;
            }
            properties.ID = (string)(message["id"] ?? message["sourceId"]);
            properties.MessageBody = message["message"] as JObject ?? (message["command"] != null ? message : null);
            return properties;
        }
    }
}
