/*
 * Starts and stops the external connection server process. LaunchConnectionServer runs the
 * configured executable with a port and the current process id, moving to the next port while a
 * run exits nonzero. KillConnectionServer ends every process named ConnectionServer and ignores
 * errors for each one. IsConnectionServerRunning blocks on a helper check of port 38962.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

using BrireTo.SDK.BraviRa.Models;
using BrireTo.SDK.BraviRa.Utilities;

using StartProcess = BrireTo.SDK.BraviRa.Utilities.StartProcess;
using BrireTo.SDK.BraviRa.Interface;

namespace BrireTo.SDK.BraviRa.Services
{
    public class LDProcessService : ILDProcessService
    {
        string _connectionServerPath;

        TaskCompletionSource<ushort> _portTask = null;

        public string ConnectionServerPath { set => _connectionServerPath = value; }
        public bool IsConnectionServerRunning { get => Helpers.IsConnectionServerRunning(60, 20000, 38962).Result; }

        /// <summary>
        /// async void, so callers cannot await the launch or observe its exceptions.
        /// ConnectionServerPath must be set first; otherwise the quoted path is empty.
        /// </summary>
        public virtual async void LaunchConnectionServer()
        {
            ushort port = 38962;
            // Tries 38962, then 38963 and up, until the launched command exits with code 0. This
            // stops after the highest port, so a server that always fails ends the loop there.
            while (true)
            {
                var cmdLaunch = $"\"{_connectionServerPath}\" {port} {Process.GetCurrentProcess().Id}";

                var r = await new StartProcess(cmdLaunch).Run(System.Threading.CancellationToken.None);

                // Example: if runs on 38962 and 38963 return nonzero and the run on 38964 returns
                // 0, the loop stops there.
                if (r.Item1 == 0 || port == ushort.MaxValue)
                    break;

                port++;
            }
        }

        public void KillConnectionServer()
        {
            var processes = Process.GetProcessesByName("ConnectionServer");
            processes.ToList().ForEach(p =>
            {
                try
                {
                    p.Kill();
                }
                catch (Exception) { }
            });
        }
    }
}
