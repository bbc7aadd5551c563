using System.Collections.Generic;

namespace BrireTo.SDK.ObviRa.Connection
{
    /// <summary>
    /// Where a meter talks over Bluetooth LE: its id, its service and the service's characteristics
    /// (the one the meter sends on, then the one it receives on).
    /// </summary>
    public class CharacteristicUUID
    {
        /// <summary>
        /// The meter's Bluetooth id.
        /// </summary>
        public string Uuid { get; set; }

        public string ServiceId { get; set; }

        public IList<Characteristics> Characteristics { get; } = new List<Characteristics>();
    }

    /// <summary>
    /// One characteristic of a Bluetooth LE service.
    /// </summary>
    public class Characteristics
    {
        public string Id { get; set; }
    }
}
