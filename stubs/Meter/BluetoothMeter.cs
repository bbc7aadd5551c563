// Stand-in for a sound level meter reached over Bluetooth LE: a peripheral with one service, a
// characteristic the app writes packets to and one the meter notifies its packets on (008
// Packets/Packet.cs: command, payload length, id, payload). It answers from the same state as the
// network stand-in (MeterServer, not listening on the network), so it runs no server:
//   StringCommand, id 0       a text command: the request path the app would send over the network
//                             (BLEConnection.GetExAsync, MobileCommAdapter.SendCommand), answered
//                             as MeterServer answers it
//   StringCommand, id n > 0   sets the n-th setting of the meter's settings list ("settings", 1 for
//                             the first) to the text (MobileCommAdapter.SetSettings); read-only
//                             settings are refused
//   GetFile                   the named file in FileData packets (id: their sequence), each sent
//                             once the one before is acknowledged (Ack), then FileEnd
// Answers are Response packets, the id the response code; an answer longer than a packet holds
// comes in several, each full one followed by more.
using System;
using System.IO;
using System.Linq;
using System.Text;
using BrireTo.SDK.ObviRa.Packets;
using Newtonsoft.Json.Linq;

namespace Meter
{
    public sealed class BluetoothMeter
    {
        public const string ServiceId = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
        public const string WriteId = "6e400002-b5a3-f393-e0a9-e50e24dcca9e";
        public const string NotifyId = "6e400003-b5a3-f393-e0a9-e50e24dcca9e";

        private readonly MeterServer _meter;
        private byte[] _file;
        private int _filePosition;
        private byte _fileSequence;

        public BluetoothMeter(string serial, string model, string name, string folder)
        {
            _meter = new MeterServer(0, serial, model, name, folder);
            Uuid = $"00000000-0000-0000-0000-{serial.PadLeft(12, '0')}";
        }

        public string Uuid { get; }

        public string Name => _meter.Name;

        /// <summary>
        /// Each packet the meter notifies, with the characteristic it is notified on.
        /// </summary>
        public event Action<string, byte[]> Notified;

        /// <summary>
        /// A packet the app wrote to the characteristic.
        /// </summary>
        public void Write(string characteristicId, byte[] value)
        {
            if (!string.Equals(characteristicId, WriteId, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"The meter takes no writes on {characteristicId}.");

            Packet packet = PacketHelpers.ReadPacket(value);
            switch (packet.Command)
            {
                case PacketCommand.StringCommand when packet.Id == 0:
                    var (status, _, body) = _meter.Answer(new Uri("http://meter/" + packet.PayloadText.TrimStart('/')), null, null);
                    Reply(status == 200 ? PacketResponse.Success : status == 404 ? PacketResponse.Nonexistent : PacketResponse.Invalid, body);
                    break;
                case PacketCommand.StringCommand:
                    SetSetting(packet.Id, packet.PayloadText);
                    break;
                case PacketCommand.GetFile:
                    string file = _meter.DataFile(packet.PayloadText);
                    if (file == null)
                    {
                        Reply(PacketResponse.Nonexistent, Encoding.UTF8.GetBytes($"No file \"{packet.PayloadText}\"."));
                        break;
                    }
                    _file = File.ReadAllBytes(file);
                    _filePosition = 0;
                    _fileSequence = 0;
                    SendFileBlock();
                    break;
                case PacketCommand.Ack when _file != null && packet.Id == _fileSequence:
                    _fileSequence++;
                    SendFileBlock();
                    break;
                default:
                    Reply(PacketResponse.Invalid, Encoding.UTF8.GetBytes($"The meter does not take {packet.Command} now."));
                    break;
            }
        }

        private void SetSetting(byte id, string text)
        {
            JProperty setting = _meter.ReadSettings().Properties().ElementAtOrDefault(id - 1);
            if (setting == null)
            {
                Reply(PacketResponse.Nonexistent, Encoding.UTF8.GetBytes($"No setting {id}."));
                return;
            }
            if (!MeterServer.WritableSettings.Contains(setting.Name))
            {
                Reply(PacketResponse.ReadOnly, Encoding.UTF8.GetBytes($"{setting.Name} is read-only."));
                return;
            }
            JToken value;
            try
            {
                value = JToken.Parse(text);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                value = text;
            }
            byte[] body = Encoding.UTF8.GetBytes(new JObject { [setting.Name] = value }.ToString());
            var (status, _, reply) = _meter.Answer(new Uri("http://meter/" + BrireTo.SDK.ObviRa.CommConstants.SET_SETTINGS), body, "application/json");
            Reply(status == 200 ? PacketResponse.Success : PacketResponse.Invalid,
                status == 200 ? Encoding.UTF8.GetBytes(_meter.ReadSettings()[setting.Name]?.ToString() ?? string.Empty) : reply);
        }

        private void SendFileBlock()
        {
            int size = Math.Min(Packet.MaxPayloadSize, _file.Length - _filePosition);
            if (size <= 0)
            {
                _file = null;
                Notify(new Packet(PacketCommand.FileEnd, _fileSequence, null));
                return;
            }
            byte[] block = new byte[size];
            Array.Copy(_file, _filePosition, block, 0, size);
            _filePosition += size;
            Notify(new Packet(PacketCommand.FileData, _fileSequence, block));
        }

        private void Reply(PacketResponse code, byte[] text)
        {
            int at = 0;
            do
            {
                int size = Math.Min(Packet.MaxPayloadSize, text.Length - at);
                Notify(new Packet(PacketCommand.Response, (byte)code, text.Skip(at).Take(size).ToArray()));
                at += size;
                if (size < Packet.MaxPayloadSize)
                    return;
            }
            while (true);
        }

        private void Notify(Packet packet) => Notified?.Invoke(NotifyId, packet.ToBytes());
    }
}
