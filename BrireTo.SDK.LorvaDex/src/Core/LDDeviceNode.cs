/*
 * Abstract base for a device that holds a serial number, a meter name, a meter type and the time
 * it last connected. Each value is stored through its property setter.
 */
using System;
using BrireTo.SDK.LorvaDex.Legacy;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public abstract class LDDeviceNode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDDeviceNode(string sn, MeterType type) : base()
        {

        }

        public string SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._serialNumber = value; }
        }

        public string MeterName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._meterName = value; }
        }

        public MeterType MeterType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._meterType = value; }
        }

        /// <summary>
        /// Stores the DateTime exactly as given; no time zone conversion happens here.
        /// </summary>
        public DateTime LastConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._lastConnected = value; }
        }

        private string _serialNumber;
        private string _meterName;
        private MeterType _meterType;
        private DateTime _lastConnected;
    }//END CLASS DEFINITION
}
