/*
 * Bundles a connection entry's nickname, meter type and serial, the old and new host and port, the
 * secure, default-port and fixed-site switches, and a password.
 */
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    public struct AddModifyConnParams
    {
        public string nickName;
        public MeterType type;
        public string serial;
        public string oldHost;
        public ushort oldPort;
        public string newHost;
        public ushort newPort;
        public bool useSecure;
        public bool useDefaultPort;
        public bool fixedSite;
        public string password;
    }
}
