using System.Collections.Generic;
using System.Linq;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// One session of a connection server on a channel, with the beacons it reported last.
    /// </summary>
    public class Session
    {
        public Session(string id, int number, ILDMessageChannel<JObject> channel)
        {
            ID = id;
            Number = number;
            Channel = channel;
        }

        public string ID { get; }

        /// <summary>
        /// Number the aggregator gave the session, in the order sessions appeared.
        /// </summary>
        public int Number { get; }

        public ILDMessageChannel<JObject> Channel { get; }

        public List<Beacon> Beacons { get; } = new List<Beacon>();

        /// <summary>
        /// Adds the beacons a session list names; items without an id and beacons already held are
        /// skipped.
        /// </summary>
        public void Update(JArray items)
        {
            foreach (JObject item in items.OfType<JObject>())
            {
                string id = (string)item["id"];
                if (id == null || Beacons.Any(b => b.ID == id))
                {
                    continue;
                }
                Beacons.Add(Beacon.FromItem(item, this));
            }
        }
    }
}
