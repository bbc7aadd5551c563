using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Messaging
{
    /// <summary>
    /// A meter as a beacon of the connection server reports it.
    /// </summary>
    public class Meter
    {
        private Meter(MeterInfo info)
        {
            Info = info;
        }

        public MeterInfo Info { get; }

        /// <summary>
        /// The meter described by the info object of an update message.
        /// </summary>
        public static Meter Create(JObject info)
        {
            return new Meter(new MeterInfo(info == null ? new JObject() : (JObject)info.DeepClone()));
        }

        /// <summary>
        /// Takes what a later update of the same meter reports.
        /// </summary>
        public void Update(Meter other)
        {
            if (other != null)
            {
                Info.Update(other.Info);
            }
        }
    }
}
