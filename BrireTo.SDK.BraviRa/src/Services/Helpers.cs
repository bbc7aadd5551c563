using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Services
{
    /// <summary>
    /// Checks of the local connection server, and small helpers of the services.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Milliseconds a ping of the connection server waits for its answer.
        /// </summary>
        public const int PingTimeout = 2000;

        /// <summary>
        /// True when the server at the other end of <paramref name="channel"/> answers a ping.
        /// </summary>
        public static async Task<bool> IsConnectionServerRunning(ILDMessageChannel<JObject> channel)
        {
            if (channel == null)
            {
                return false;
            }
            try
            {
                JObject answer = await channel.Request(new JObject { { "command", "ping" } }, PingTimeout).ConfigureAwait(false);
                return answer != null;
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is InvalidOperationException || ex is ObjectDisposedException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when something accepts connections on 127.0.0.1:<paramref name="port"/>; tried up
        /// to <paramref name="attempts"/> times, evenly spread over at most
        /// <paramref name="timeoutMilliseconds"/>.
        /// </summary>
        public static async Task<bool> IsConnectionServerRunning(int attempts, int timeoutMilliseconds, ushort port)
        {
            int tries = Math.Max(1, attempts);
            int pause = Math.Max(0, timeoutMilliseconds) / tries;
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(Math.Max(0, timeoutMilliseconds));
            for (int attempt = 0; attempt < tries; attempt++)
            {
                using (var client = new TcpClient())
                {
                    Task connect = client.ConnectAsync("127.0.0.1", port);
                    // A refused connect is only a "not yet"; its fault is observed here.
                    _ = connect.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
                    if (await Task.WhenAny(connect, Task.Delay(Math.Max(1, pause))).ConfigureAwait(false) == connect
                        && connect.Status == TaskStatus.RanToCompletion && client.Connected)
                    {
                        return true;
                    }
                }
                if (DateTime.UtcNow >= deadline)
                {
                    break;
                }
                await Task.Delay(pause).ConfigureAwait(false);
            }
            return false;
        }

        /// <summary>
        /// Every value of the enumeration <typeparamref name="T"/>.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
