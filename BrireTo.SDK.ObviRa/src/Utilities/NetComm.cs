using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Utilities
{
    /// <summary>
    /// Sends commands over a meter's current connection and hands back the replies as JSON
    /// responses. A command that gets no reply, or a failed one, throws.
    /// </summary>
    public class NetComm
    {
        private readonly Func<ILDConnection> _connection;
        private readonly int _timeout;
        private readonly int _retries;

        /// <param name="connection">Gives the connection to use at the time of each command.</param>
        public NetComm(Func<ILDConnection> connection, int timeout = CommConstants.DEFAULT_TIMEOUT_MS, int retries = CommConstants.DEFAULT_RETRIES)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
            _timeout = timeout;
            _retries = retries;
        }

        public async Task<JsonResponse> SendCommand(NetCommand command, CancellationToken ct)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));

            ct.ThrowIfCancellationRequested();
            var conn = _connection() ?? throw new InvalidOperationException($"No connection to send \"{command.Query}\" over.");

            IRawResponse reply = command.Content != null
                ? await conn.PostExAsync(command.Content, command.Query).ConfigureAwait(false)
                : await conn.GetExAsync(command.Query, _timeout, _retries, command.IsDeviceFile, command.ReturnsRaw).ConfigureAwait(false);

            ct.ThrowIfCancellationRequested();

            if (reply == null)
                throw new IOException($"The meter did not answer \"{command.Query}\".");
            if (!reply.Success)
                throw new IOException($"The meter refused \"{command.Query}\": {reply.ErrorMsg ?? reply.Error.ToString()}.");

            return reply.ToJsonResponse(parseJson: !command.ReturnsRaw);
        }
    }
}
