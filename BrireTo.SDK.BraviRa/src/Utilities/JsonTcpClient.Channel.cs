/*
 * Keeps one TCP link, optionally over TLS, to a JSON daemon and offers three ways to use it: plain
 * sends, request and answer pairs matched by message id, and waits for the next unsolicited
 * message. Start installs the stream, the writer and a new generation number, then launches a read
 * loop and a ping loop; each loop carries that number and stops once it changes. The read loop
 * cuts the incoming bytes into messages and hands them to Dispatch. CloseLink is reached from
 * Disconnect, from a reconnect, at the end of the stream or after too long a silence, and it fails
 * everything still waiting. Shared state is written under _lock, and events are raised outside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// The channel itself: connecting, sending and reading. Each message is one JSON object
    /// followed by "\r\n". A message carrying the "messageId" of a request is that request's
    /// answer; every other message completes the pending <see cref="Receive"/> calls and is raised
    /// as <see cref="Received"/>. When nothing arrives for <c>PING_CYCLE_MAX</c> seconds a ping is
    /// sent, and a channel silent for twice as long is taken as lost.
    /// </summary>
    public partial class JsonTcpClient
    {
        /// <summary>
        /// Messages are split at the line feed alone, so the "\r" that SendMessage writes stays at
        /// the end of the bytes handed to ParseWholeMessage.
        /// </summary>
        private const byte Terminator = (byte)'\n';

        /// <summary>
        /// Pending Receive calls; the next message that is not an answer completes all of them
        /// together, and CloseLink fails them.
        /// </summary>
        private readonly List<TaskCompletionSource<JObject>> _receivers = new List<TaskCompletionSource<JObject>>();
        private Stream _stream;
        private string _host;
        private ushort _port;
        private bool _secure;
        /// <summary>
        /// Counted up once a second by the ping loop and reset to zero whenever any bytes arrive,
        /// even a partial message.
        /// </summary>
        private int _silentSeconds;
        /// <summary>
        /// Raised by both Start and CloseLink, so a loop started for an earlier link sees a
        /// different number and quits instead of touching the current one.
        /// </summary>
        private int _generation;

        public event EventHandler Connected;

        /// <summary>
        /// The TCP client of the channel; null before the first connect.
        /// </summary>
        public TcpClient Client => _client;

        public bool IsConnected
        {
            get
            {
                lock (_lock)
                {
                    return _client != null && _client.Connected && _stream != null;
                }
            }
        }

        private async Task InitializeConnection(string host, Task<ushort> initWaiter)
        {
            // The port is known only when initWaiter completes, so the connect waits for it; this
            // path never uses TLS.
            ushort port = await initWaiter.ConfigureAwait(false);
            await Connect(host, port, false).ConfigureAwait(false);
        }

        /// <summary>
        /// Connects again to the host and port of the last connect (or of construction).
        /// </summary>
        public async Task Connect()
        {
            // A channel built over a TcpClient that is already connected has no host yet, so the
            // first Connect starts on that client's raw stream without TLS; the port is 0 when the
            // remote end point is not an IPEndPoint.
            if (_host == null && Initialization == null && _client != null && _client.Connected && _stream == null)
            {
                // Made over a client that is already connected: the channel starts on it.
                var endPoint = _client.Client.RemoteEndPoint as System.Net.IPEndPoint;
                Start(_client, _client.GetStream(), endPoint?.Address.ToString(), (ushort)(endPoint?.Port ?? 0), false);
                return;
            }
            // While the construction-time connect exists and no host has been recorded yet,
            // awaiting it stands in for a second connect.
            if (_host == null && Initialization != null)
            {
                await Initialization.ConfigureAwait(false);
                return;
            }
            if (_host == null)
            {
                throw new InvalidOperationException("The channel has no host to connect to.");
            }
            await Connect(_host, _port, _secure).ConfigureAwait(false);
        }

        public async Task Connect(string host, ushort port, bool secure)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(nameof(JsonTcpClient));
            }
            // The old link is dropped without Disconnected, but its pending requests and receives
            // still fail; if the new connect then throws, the channel stays closed.
            CloseLink(raise: false);
            var client = new TcpClient();
            await client.ConnectAsync(host, port).ConfigureAwait(false);
            Stream stream = client.GetStream();
            if (secure)
            {
                // The SslStream owns the network stream, so disposing it in CloseLink also closes
                // the inner stream; the server certificate is checked against host.
                var ssl = new SslStream(stream, false);
                await ssl.AuthenticateAsClientAsync(host).ConfigureAwait(false);
                stream = ssl;
            }
            Start(client, stream, host, port, secure);
        }

        private void Start(TcpClient client, Stream stream, string host, ushort port, bool secure)
        {
            int generation;
            lock (_lock)
            {
                _host = host;
                _port = port;
                _secure = secure;
                _client = client;
                _stream = stream;
                // AutoFlush sends each Write at once; SendMessage holds _lock across both writes
                // so that messages from concurrent callers do not interleave.
                _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                // Bytes left from the previous link must not be joined to the first message of
                // this one.
                _receiveBuffer.Clear();
                _silentSeconds = 0;
                _doPings = true;
                generation = ++_generation;
            }
            // Both loops are started without being awaited; each one ends itself when the
            // generation changes.
            _ = ReadLoopAsync(stream, generation);
            _ = PingLoopAsync(generation);
            // Raised after the lock is released, so a handler may send or reconnect at once.
            Connected?.Invoke(this, EventArgs.Empty);
        }

        public void Disconnect()
        {
            CloseLink(raise: true);
        }

        public void SendMessage(JObject message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            string text = message.ToString(Formatting.None);
            lock (_lock)
            {
                if (_writer == null)
                {
                    throw new InvalidOperationException("The channel is not connected.");
                }
                _writer.Write(text);
                _writer.Write("\r\n");
            }
            if (_logging.HasFlag(LogType.Debug))
            {
                System.Diagnostics.Debug.WriteLine("JsonTcpClient sent: " + text);
            }
        }

        public Task<JObject> Receive()
        {
            // Asynchronous continuations keep waiting code from running inside Dispatch or
            // CloseLink on the read loop's thread.
            var receiver = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_lock)
            {
                // A Receive made while the channel is disconnected fails at once instead of
                // waiting for a link that may never come.
                if (_stream == null)
                {
                    receiver.SetException(new IOException("The channel is not connected."));
                }
                else
                {
                    _receivers.Add(receiver);
                }
            }
            return receiver.Task;
        }

        /// <summary>
        /// Sends <paramref name="message"/> with a new "messageId" and waits for its answer; null
        /// when none comes within <paramref name="timeout"/> ms.
        /// </summary>
        public async Task<JObject> Request(JObject message, int timeout)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            var answer = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            uint id;
            lock (_lock)
            {
                // A null table of pending requests is taken to mean the channel was disposed.
                if (_awaitingResponse == null)
                {
                    throw new ObjectDisposedException(nameof(JsonTcpClient));
                }
                // The counter is a uint, so it wraps to 0 after uint.MaxValue.
                id = _msgIdCounter++;
                // The waiter is registered before the send, so an answer that arrives straight
                // away still finds it.
                _awaitingResponse[id] = answer;
            }
            // The message is copied so that the caller's object never receives the messageId
            // field.
            var request = (JObject)message.DeepClone();
            request[ChannelMessage.MESSAGE_ID] = id;
            try
            {
                SendMessage(request);
            }
            catch
            {
                Forget(id);
                throw;
            }
            // A timeout of zero or less becomes Timeout.Infinite, so the request waits until it is
            // answered or the link closes.
            Task finished = await Task.WhenAny(answer.Task, Task.Delay(timeout > 0 ? timeout : Timeout.Infinite)).ConfigureAwait(false);
            if (finished != answer.Task)
            {
                // Once forgotten, a late answer no longer matches an id and goes through the
                // Receive and Received path instead.
                Forget(id);
                return null;
            }
            // If CloseLink failed the waiter, this await rethrows its IOException.
            return await answer.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// True for debug output a server sends among its messages (marked "@_Notify").
        /// </summary>
        private bool LookForDebug(string text)
        {
            bool isDebug = text != null && text.Contains("@_Notify");
            if (isDebug && _logging.HasFlag(LogType.Debug))
            {
                System.Diagnostics.Debug.WriteLine("JsonTcpClient debug: " + text);
            }
            return isDebug;
        }

        private void Forget(uint id)
        {
            lock (_lock)
            {
                _awaitingResponse?.Remove(id);
            }
        }

        private async Task ReadLoopAsync(Stream stream, int generation)
        {
            byte[] buffer = new byte[4096];
            try
            {
                while (true)
                {
                    int read = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false);
                    // A read of zero bytes means the peer closed the stream.
                    if (read <= 0)
                    {
                        break;
                    }
                    List<JObject> messages = new List<JObject>();
                    lock (_lock)
                    {
                        // Start or CloseLink has run since this loop began, so it leaves without
                        // closing a link it no longer owns.
                        if (generation != _generation)
                        {
                            return;
                        }
                        _silentSeconds = 0;
                        for (int i = 0; i < read; i++)
                        {
                            _receiveBuffer.Add(buffer[i]);
                        }
                        int ending;
                        // Every complete message is taken out; for example, with "{a}\r\n{b" in
                        // the buffer, the line feed at index 4 yields the first four bytes and
                        // removes five, and "{b" waits for more bytes.
                        while ((ending = _receiveBuffer.IndexOf(Terminator)) >= 0)
                        {
                            JObject message = null;
                            try
                            {
                                // An empty line (a line feed at index 0) is only removed.
                                if (ending > 0)
                                {
                                    ParseWholeMessage(ending, out string _, out message);
                                }
                            }
                            catch (JsonException ex)
                            {
                                System.Diagnostics.Trace.TraceWarning("JsonTcpClient dropped a message: {0}", ex.Message);
                            }
                            // A message that could not be parsed is removed as well, so it cannot
                            // block the ones behind it.
                            _receiveBuffer.RemoveRange(0, ending + 1);
                            if (message != null)
                            {
                                messages.Add(message);
                            }
                        }
                    }
                    // Messages are dispatched after the lock is released, in the order they
                    // arrived.
                    foreach (JObject message in messages)
                    {
                        Dispatch(message);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
            {
                System.Diagnostics.Debug.WriteLine("JsonTcpClient read ended: " + ex.Message);
            }
            lock (_lock)
            {
                // The end of the stream or a read error closes the link only if no newer link has
                // replaced it.
                if (generation != _generation)
                {
                    return;
                }
            }
            CloseLink(raise: true);
        }

        private void Dispatch(JObject message)
        {
            List<TaskCompletionSource<JObject>> receivers;
            lock (_lock)
            {
                if (_awaitingResponse == null)
                {
                    return;
                }
                JToken id = message[ChannelMessage.MESSAGE_ID];
                // The range check comes before Value<uint>(), so an id that is negative or too
                // large is treated as an unsolicited message rather than throwing.
                if (id != null && id.Type == JTokenType.Integer && id.Value<long>() >= 0 && id.Value<long>() <= uint.MaxValue
                    && _awaitingResponse.ContainsKey(id.Value<uint>()))
                {
                    try
                    {
                        ProcessMessageAsResponse(message);
                    }
                    catch (Exception ex)
                    {
                        // A malformed answer must not end the read loop; its request times out.
                        System.Diagnostics.Trace.TraceWarning("JsonTcpClient could not read an answer: {0}", ex.Message);
                    }
                    return;
                }
                // The waiters are taken and cleared together, so each Receive call gets exactly
                // one message.
                receivers = new List<TaskCompletionSource<JObject>>(_receivers);
                _receivers.Clear();
            }
            foreach (var receiver in receivers)
            {
                receiver.TrySetResult(message);
            }
            try
            {
                Received?.Invoke(this, message);
            }
            catch (Exception ex)
            {
                // A failing handler must not end the read loop.
                System.Diagnostics.Trace.TraceError("JsonTcpClient message handler failed: {0}", ex);
            }
        }

        private async Task PingLoopAsync(int generation)
        {
            while (true)
            {
                // Only silence counts here: any incoming bytes reset the counter between ticks.
                await Task.Delay(1000).ConfigureAwait(false);
                int silent;
                lock (_lock)
                {
                    if (generation != _generation || !_doPings)
                    {
                        return;
                    }
                    silent = ++_silentSeconds;
                }
                // With a cycle of N seconds, one ping goes out after N silent seconds and the link
                // is closed at 2N, before a second ping would be due.
                if (silent >= 2 * PING_CYCLE_MAX)
                {
                    CloseLink(raise: true);
                    return;
                }
                if (silent % PING_CYCLE_MAX == 0)
                {
                    try
                    {
                        SendMessage(new JObject { { "command", "ping" } });
                    }
                    catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
                    {
                        // A ping that cannot be written means the link is gone.
                        CloseLink(raise: true);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the link; requests and receives still waiting fail. With
        /// <paramref name="raise"/> Disconnected is raised when a link was open.
        /// </summary>
        private void CloseLink(bool raise)
        {
            bool wasOpen;
            List<TaskCompletionSource<JObject>> waiting = new List<TaskCompletionSource<JObject>>();
            lock (_lock)
            {
                // Whether a link was open is taken from the stream, so a second close by the other
                // loop raises Disconnected only once.
                wasOpen = _stream != null;
                // Moving the generation stops both loops of the closed link.
                _generation++;
                _doPings = false;
                // With no writer, SendMessage throws InvalidOperationException until the next
                // Start.
                _writer = null;
                try
                {
                    _stream?.Dispose();
                    _client?.Dispose();
                }
                catch (IOException)
                {
                    // Closing a broken link.
                }
                _stream = null;
                if (_awaitingResponse != null)
                {
                    waiting.AddRange(_awaitingResponse.Values);
                    _awaitingResponse.Clear();
                }
                waiting.AddRange(_receivers);
                _receivers.Clear();
            }
            // Waiters are failed outside the lock because their continuations may call back into
            // the channel.
            foreach (var waiter in waiting)
            {
                waiter.TrySetException(new IOException("The channel was closed."));
            }
            if (raise && wasOpen)
            {
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
