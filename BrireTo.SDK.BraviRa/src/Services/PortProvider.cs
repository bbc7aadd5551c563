using System;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.BraviRa.Interface;
using System.Net.NetworkInformation;
using System.Linq;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.BraviRa.Services
{
    public partial class PortProvider : IPortProvider
    {
        /// <summary>
        /// Ports are stored as offsets from _basePort. For example, with base 40000, offset 3 is
        /// port 40003.
        /// </summary>
        Dictionary<PortName, ushort> _namedPorts;
        SortedSet<int> _freePortOffsets;
        List<int> _checkedOut;

        /// <summary>
        /// Sets the number of ports set aside for named servers.  This number is relative 
        /// to the base port provided.  The idea is to be 
        /// able to dynamically increase the support for reserved ports.
        /// </summary>
        const ushort _namedPortRange = 15;
        /// <summary>
        /// Offsets taken by active TCP connections or listeners at construction are removed from
        /// the set. Later use by other programs is not seen.
        /// </summary>
        private ushort _basePort;
        private ushort _lastHandedOutPort;


        [PreferredConstructor]
        public PortProvider(IPersistenceManager options)
        {
            _basePort = options.HighPort;
            _lastHandedOutPort = _basePort;
            _namedPorts = new Dictionary<PortName, ushort>();
            _namedPorts.Add(PortName.Default, _basePort);
           
            // Initialize the lookup list
            _freePortOffsets = new SortedSet<int>(Enumerable.Range(0, (((ushort)PortName.LAST) + _namedPortRange) ));

            // Next, immediately knock named port assignemnts off of the lookup table
            foreach (var portName in Helpers.GetEnumValues<PortName>())
            {
                _freePortOffsets.Remove((int)portName);
            }

            
            var addresses = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Select(n => n.LocalEndPoint.Port);
            foreach (var a in addresses)
                _freePortOffsets.Remove(a - _basePort);

            addresses = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(n => n.Port);
            foreach (var a in addresses)
                _freePortOffsets.Remove(a - _basePort);

            _checkedOut = new List<int>();
        }

        /// <summary>
        /// Same setup as the other constructor, but no Default entry is added to the named ports,
        /// and the named-port map stays null.
        /// </summary>
        public PortProvider(ushort basePort)
        {
            _basePort = basePort;
            _lastHandedOutPort = _basePort;

            // Initialize the lookup list
            _freePortOffsets = new SortedSet<int>(Enumerable.Range(0, (((ushort)PortName.LAST) + _namedPortRange)));

            // Next, immediately knock named port assignemnts off of the lookup table
            foreach (var portName in Helpers.GetEnumValues<PortName>())
            {
                _freePortOffsets.Remove((int)portName);
            }

            var addresses = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Select(n => n.LocalEndPoint.Port);
            foreach (var a in addresses)
                _freePortOffsets.Remove(a - _basePort);

            addresses = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(n => n.Port);
            foreach (var a in addresses)
                _freePortOffsets.Remove(a - _basePort);

            _checkedOut = new List<int>();
        }

        public void ReturnPort(ushort port)
        {
            if (port < 1)
                throw new Exception("Sorry, port can not be less that 1");

            while (_checkedOut.Contains(port))
                _checkedOut.Remove(port);

            // The port is added back as an offset. With base 40000, returning 40003 adds 3. A port
            // below the base gives a negative offset, which is outside the offset range. Adding
            // the same port twice changes nothing, because the set keeps one copy.
            _freePortOffsets.Add(port - _basePort);
        }
    }
}
