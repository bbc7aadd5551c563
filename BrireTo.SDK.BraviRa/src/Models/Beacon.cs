using BrireTo.SDK.LorvaDex.Messaging;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// A beacon of the connection server: a link through which it reaches one meter.
    /// </summary>
    public class Beacon
    {
        public Beacon(string id, Session session)
        {
            ID = id;
            Session = session;
        }

        public string ID { get; }

        /// <summary>
        /// The session that reported the beacon.
        /// </summary>
        public Session Session { get; }

        /// <summary>
        /// Protocol the meter speaks over the beacon.
        /// </summary>
        public int Protocol { get; set; }

        /// <summary>
        /// The meter reached through the beacon; null until the server reports it.
        /// </summary>
        public Meter Meter { get; set; }

        /// <summary>
        /// Whether the meter takes part in the next download.
        /// </summary>
        public bool UseInDownload { get; set; }

        /// <summary>
        /// The beacon an item of a session list describes ("id", and "protocol" when given).
        /// </summary>
        public static Beacon FromItem(JObject item, Session session)
        {
            var beacon = new Beacon((string)item["id"], session);
            if (item["protocol"] != null && item["protocol"].Type == JTokenType.Integer)
            {
                beacon.Protocol = (int)item["protocol"];
            }
            return beacon;
        }
    }
}
