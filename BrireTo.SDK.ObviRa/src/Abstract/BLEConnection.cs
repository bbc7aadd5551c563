using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.ObviRa.Packets;
using BrireTo.SDK.ObviRa.Utilities;

namespace BrireTo.SDK.ObviRa.Abstract
{
    /// <summary>
    /// A connection to a meter over Bluetooth LE, in packets. The platform part writes the packets
    /// (<see cref="WriteAsync"/>) and hands over those that arrive (<see cref="OnPacketReceived"/>);
    /// this class pairs commands with their answers and reads files. One command runs at a time.
    /// </summary>
    public abstract class BLEConnection : ILDConnection
    {
        /// <summary>
        /// How long the meter has to answer one packet.
        /// </summary>
        public static readonly TimeSpan CommandTimeout = TimeSpan.FromSeconds(5);

        private readonly Subject<PacketReceivedEventArgs> _received = new Subject<PacketReceivedEventArgs>();
        private readonly BehaviorSubject<IMeterModel> _model = new BehaviorSubject<IMeterModel>(null);
        private readonly SemaphoreSlim _oneAtATime = new SemaphoreSlim(1, 1);
        private bool _isDisposed;

        protected BLEConnection(string uuid, string serialNumber = null)
        {
            Uuid = uuid;
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// The meter's Bluetooth id.
        /// </summary>
        public string Uuid { get; }

        /// <summary>
        /// The packets that arrive, in order.
        /// </summary>
        public IObservable<PacketReceivedEventArgs> PackReceived => _received.AsObservable();

        /// <summary>
        /// The model of the meter on this connection, as it changes (null before there is one).
        /// </summary>
        public IObservable<IMeterModel> ModelUpdated => _model.AsObservable();

        public IMeterModel Model => _model.Value;

        public void UpdateModel(IMeterModel model) => _model.OnNext(model);

        /// <summary>
        /// Writes one packet to the meter.
        /// </summary>
        protected abstract Task WriteAsync(byte[] packet);

        /// <summary>
        /// Called by the platform part with each packet the meter sent.
        /// </summary>
        protected void OnPacketReceived(byte[] packet)
        {
            if (packet != null && !_isDisposed)
                _received.OnNext(new PacketReceivedEventArgs(packet));
        }

        /// <summary>
        /// Sends the command as text; null when the meter did not answer in time (the timeout, else
        /// <see cref="CommandTimeout"/>).
        /// </summary>
        public Task<PacketReply> SendCommand(string command, TimeSpan? timeout = null) =>
            SendCommand(PacketHelpers.WritePacket(PacketCommand.StringCommand, 0, command), timeout);

        /// <summary>
        /// Sends the packet and waits for the meter's answer; null when it did not answer in time.
        /// </summary>
        public async Task<PacketReply> SendCommand(byte[] packet, TimeSpan? timeout = null)
        {
            if (packet == null)
                throw new ArgumentNullException(nameof(packet));

            await _oneAtATime.WaitAsync().ConfigureAwait(false);
            try
            {
                // The answer is awaited from before the write, so a quick answer is not missed. A
                // longer answer comes in several response packets: each full one is followed by
                // more, up to one that is not full (empty when the answer fills its last packet).
                var answer = Packets()
                    .Where(p => p.Command == PacketCommand.Response)
                    .TakeUntil(p => p.Payload.Length < Packet.MaxPayloadSize)
                    .ToList()
                    .Timeout(timeout ?? CommandTimeout)
                    .ToTask();

                await WriteAsync(packet).ConfigureAwait(false);

                try
                {
                    var parts = await answer.ConfigureAwait(false);
                    if (parts.Count == 0)
                        return null;
                    return new PacketReply((PacketResponse)parts[0].Id, Encoding.UTF8.GetString(parts.SelectMany(p => p.Payload).ToArray()));
                }
                catch (TimeoutException)
                {
                    return null;
                }
            }
            finally
            {
                _oneAtATime.Release();
            }
        }

        /// <summary>
        /// Reads the file: the meter sends it in data packets, each acknowledged, and an end packet.
        /// Throws when the meter refuses or stops answering.
        /// </summary>
        public async Task<Stream> GetFileVersionWithAck(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename))
                throw new ArgumentException("A file name is needed.", nameof(filename));

            await _oneAtATime.WaitAsync().ConfigureAwait(false);
            var packets = Channel.CreateUnbounded<Packet>();
            try
            {
                using (Packets()
                    .Where(p => p.Command == PacketCommand.FileData || p.Command == PacketCommand.FileEnd || p.Command == PacketCommand.Response)
                    .Subscribe(p => packets.Writer.TryWrite(p)))
                {
                    await WriteAsync(PacketHelpers.WritePacket(PacketCommand.GetFile, 0, filename)).ConfigureAwait(false);

                    var file = new MemoryStream();
                    while (true)
                    {
                        Packet packet;
                        using (var timeout = new CancellationTokenSource(CommandTimeout))
                        {
                            try
                            {
                                packet = await packets.Reader.ReadAsync(timeout.Token).ConfigureAwait(false);
                            }
                            catch (OperationCanceledException)
                            {
                                throw new TimeoutException($"The meter stopped sending {filename} after {file.Length} bytes.");
                            }
                        }

                        switch (packet.Command)
                        {
                            case PacketCommand.FileData:
                                file.Write(packet.Payload, 0, packet.Payload.Length);
                                await WriteAsync(new Packet(PacketCommand.Ack, packet.Id, null).ToBytes()).ConfigureAwait(false);
                                break;
                            case PacketCommand.FileEnd:
                                file.Position = 0;
                                return file;
                            default:
                                throw new IOException($"The meter refused {filename}: {(PacketResponse)packet.Id} {packet.PayloadText}".TrimEnd());
                        }
                    }
                }
            }
            finally
            {
                _oneAtATime.Release();
            }
        }

        private IObservable<Packet> Packets() =>
            _received.Select(r =>
            {
                try
                {
                    return PacketHelpers.ReadPacket(r.Packet);
                }
                catch (InvalidDataException)
                {
                    return null;
                }
            }).Where(p => p != null);

        #region ILDConnection

        public string Label => SerialNumber ?? Uuid ?? string.Empty;

        public string SerialNumber { get; set; }

        public string ModelName { get; set; }

        public DeviceType DeviceType { get; set; } = DeviceType.Unknown;

        public MeterType MeterType { get; set; } = MeterType.Unknown;

        public KnownMeterEntry KnownEntry { get; set; }

        /// <summary>
        /// Null: the connection has no TCP client.
        /// </summary>
        public TcpClient SafeClient => null;

        public string LDIdentifier => $"BLE {Uuid}";

        public object SubConnectionState() => null;

        /// <summary>
        /// Sends the query as a text command; the answer's text is the reply's data and, when it is
        /// JSON, its JSON.
        /// </summary>
        public async Task<IRawResponse> GetExAsync(string query, int timeout, int retries, bool deviceFile = false, bool returnRawResults = false)
        {
            PacketReply reply = null;
            for (var attempt = 0; attempt <= Math.Max(0, retries) && reply == null; attempt++)
                reply = await SendCommand(query).ConfigureAwait(false);

            return ToResponse(query, reply, parseJson: !returnRawResults && !deviceFile);
        }

        /// <summary>
        /// Sends the query followed by the posted text as one text command.
        /// </summary>
        public async Task<IJsonResponse> PostExAsync(HttpContent content, string query)
        {
            var body = content == null ? string.Empty : await content.ReadAsStringAsync().ConfigureAwait(false);
            var reply = await SendCommand(string.IsNullOrEmpty(body) ? query : query + " " + body).ConfigureAwait(false);
            return ToResponse(query, reply, parseJson: true);
        }

        private static JsonResponse ToResponse(string query, PacketReply reply, bool parseJson)
        {
            if (reply == null)
                return new JsonResponse { Success = false, Error = LDError.HttpLdNoResponse, ErrorMsg = $"No answer to \"{query}\"." };

            var data = Encoding.UTF8.GetBytes(reply.ResponseString ?? string.Empty);
            var success = reply.Code == PacketResponse.Success;
            return new JsonResponse
            {
                Data = data,
                ResponseContent = reply.ResponseString,
                Json = parseJson ? ResponseExtensions.ParseJson(data) : null,
                Success = success,
                ErrorMsg = success ? null : $"{reply.Code}: {reply.ResponseString}"
            };
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            if (disposing)
            {
                _received.OnCompleted();
                _model.OnCompleted();
                _received.Dispose();
                _model.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
