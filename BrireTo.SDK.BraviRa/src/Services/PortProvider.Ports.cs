using System;
using System.Linq;
using BrireTo.SDK.BraviRa.Interface;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// Handing out ports: a named channel gets its reserved port, any other the next free one.
    /// </summary>
    public partial class PortProvider
    {
        private readonly object _sync = new object();

        public ushort GetPort(string channelName)
        {
            if (Enum.TryParse(channelName, true, out PortName name) && name != PortName.LAST && Enum.IsDefined(typeof(PortName), name))
            {
                if (_namedPorts != null && _namedPorts.TryGetValue(name, out ushort named))
                {
                    return named;
                }
                return (ushort)(_basePort + (ushort)name);
            }
            lock (_sync)
            {
                // The search starts after the port handed out last, so a port just given back is
                // not handed out again at once.
                int last = _lastHandedOutPort - _basePort;
                int offset = _freePortOffsets.Where(o => o > last && o >= (int)PortName.LAST).DefaultIfEmpty(-1).First();
                if (offset < 0)
                {
                    offset = _freePortOffsets.Where(o => o >= (int)PortName.LAST).DefaultIfEmpty(-1).First();
                }
                if (offset < 0 || _basePort + offset > ushort.MaxValue)
                {
                    throw new InvalidOperationException($"No free port is left for {channelName}.");
                }
                _freePortOffsets.Remove(offset);
                ushort port = (ushort)(_basePort + offset);
                _checkedOut.Add(port);
                _lastHandedOutPort = port;
                return port;
            }
        }
    }
}
