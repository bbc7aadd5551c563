/*
 * Holds the key strings used to read a network meter's status object, so every lookup of a field
 * uses one shared spelling.
 */
namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Fields of the status object a network meter answers with.
    /// </summary>
    public static class MeterStatusKeys
    {
        public const string SerialNumber = "SERIAL_NUMBER";
        /// <summary>
        /// A meter can report two MAC addresses, a regular one and a left one, each under its own
        /// key.
        /// </summary>
        public const string MacAddress = "MAC_ADDRESS";
        public const string LeftMacAddress = "MAC_ADDRESS_LEFT";
        public const string IpAddress = "IP_ADDRESS";
        public const string Port = "PORT";
        public const string Nickname = "NICKNAME";
        public const string HasUserField = "HAS_USER_FIELD";
        public const string UserField = "USER_FIELD";
        public const string SlmId = "SLM_ID";
        public const string ConnectionInfo = "CONNECTION_INFO";
        public const string Model = "MODEL";
    }
}
