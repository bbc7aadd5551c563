/*
 * Creates and starts daemon connections. A port is taken from the configuration or, when none is
 * set, from the port provider by channel name; it is recorded as the actual port and used to start
 * the daemon either as a service or as a process. The connection is returned only when the
 * follow-up check succeeds, otherwise null. Ports go back to the provider through ReturnPort.
 */
using System;
using System.Threading.Tasks;


using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.BraviRa.Services
{
    public class DaemonFactory : IDaemonFactory
    {
        readonly IJobManager _jobManager;
        readonly IStartProcess _startProcess;
        readonly IPortProvider _portProvider;

        public IStartProcess StartProcess { get => _startProcess; }

        public async Task<IDaemonConnection> CreateDaemonConnection(IDaemonFactoryValue serverConfig)
        {
            // Example: ChannelPort 5000 is used directly; a null ChannelPort asks the provider for
            // the port of ChannelName.
            ushort port = serverConfig.ChannelPort is null ? _portProvider.GetPort(serverConfig.ChannelName) : (ushort) serverConfig.ChannelPort;
            serverConfig.ActualPort = port;

            var dc = new DaemonConnection(_jobManager, _startProcess, serverConfig);

            if (serverConfig.Type == ServerType.Service)
            {
                await dc.StartDaemonService(port);
            }
            else
            {
                await dc.StartDaemonProcess(port);
            }

            bool r = await dc.CheckDaemonProcess();

            if (r == false)
                dc = null;

            return dc;
        }

        public DaemonFactory(IPortProvider portProvider, IJobManager jobManager, IStartProcess startProcess)
        {
            _jobManager = jobManager;
            _startProcess = startProcess;
            _portProvider = portProvider;
        }

        public void ReturnPort(ushort port)
        {
            _portProvider.ReturnPort(port);
        }
    }
}
