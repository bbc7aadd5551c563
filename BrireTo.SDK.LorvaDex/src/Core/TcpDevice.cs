/*
 * Models a meter reached over TCP. It extends LDDeviceNode, passes the serial number and meter
 * type to the base constructor, and adds write-only Password, IpAddress and Port properties that
 * store their values in private fields.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class TcpDevice : LDDeviceNode
    {
        public TcpDevice(string sn, MeterType type) : base(sn, type)
        {
        }

        /// <summary>
        /// Write-only: there is no getter, so the value can be set but not read back through this
        /// property.
        /// </summary>
        public string Password
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _password = value;
            }
        }

        public string IpAddress
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _ipAddress = value;

            }
        }

        public int Port
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            set
            {
                _port = value;
            }
        }

        private string _password;
        private string _ipAddress;
        private int _port;


    }
}
