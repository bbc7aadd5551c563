using System;
using System.Text;

namespace BrireTo.SDK.ObviRa.Packets
{
    /// <summary>
    /// One packet: the command byte, the payload length, an id byte (a setting id, a sequence
    /// number or a response code) and the payload.
    /// </summary>
    public class Packet
    {
        /// <summary>
        /// Bytes before the payload: command, length, id.
        /// </summary>
        public const int HeaderSize = 3;

        /// <summary>
        /// The largest payload the one-byte length allows.
        /// </summary>
        public const int MaxPayloadSize = byte.MaxValue;

        public Packet(PacketCommand command, byte id, byte[] payload)
        {
            payload = payload ?? Array.Empty<byte>();
            if (payload.Length > MaxPayloadSize)
                throw new ArgumentException($"A payload holds at most {MaxPayloadSize} bytes.", nameof(payload));

            Command = command;
            Id = id;
            Payload = payload;
        }

        public PacketCommand Command { get; }

        public byte Id { get; }

        public byte[] Payload { get; }

        /// <summary>
        /// The payload as UTF-8 text.
        /// </summary>
        public string PayloadText => Encoding.UTF8.GetString(Payload);

        public byte[] ToBytes()
        {
            var bytes = new byte[HeaderSize + Payload.Length];
            bytes[0] = (byte)Command;
            bytes[1] = (byte)Payload.Length;
            bytes[2] = Id;
            Array.Copy(Payload, 0, bytes, HeaderSize, Payload.Length);
            return bytes;
        }
    }

    /// <summary>
    /// A packet that arrived from the meter, as its bytes.
    /// </summary>
    public class PacketReceivedEventArgs : EventArgs
    {
        public PacketReceivedEventArgs(byte[] packet)
        {
            Packet = packet ?? throw new ArgumentNullException(nameof(packet));
        }

        public byte[] Packet { get; }
    }

    /// <summary>
    /// The meter's answer to a command.
    /// </summary>
    public class PacketReply
    {
        public PacketReply(PacketResponse code, string responseString)
        {
            Code = code;
            ResponseString = responseString;
        }

        public PacketResponse Code { get; }

        public string ResponseString { get; }
    }
}
