/*
 * Collects the settings for one connection: the connection, device and meter kinds, serial and
 * firmware version, host and port, the TLS and auth switches, security, daemon path and arguments,
 * a timeout, an id and the raw JSON object.
 */
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public struct ConnectionParams
    {
        public ConnectionType connectionType;
        public DeviceType deviceType;
        public MeterType meterType;
        public string serialNumber;
        public string firmwareVersion;
        public string host;
        public ushort port;
        public bool useSecure;
        public bool useDefaultPort;
        public bool isSslCapable;
        public bool isSslRequired;
        public bool isAuthRequired;
        public Security security;
        public string daemonPath;
        public string daemonArgs;
        public double timeOutMS;
        public int id;
        public JObject connectJsonObject;
    }
}
