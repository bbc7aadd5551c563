using System;
using System.IO;
using System.Text;

namespace BrireTo.SDK.ObviRa.Packets
{
    /// <summary>
    /// Reads and writes packets.
    /// </summary>
    public static class PacketHelpers
    {
        /// <summary>
        /// The packet in <paramref name="bytes"/>; throws when the bytes are shorter than the header
        /// or than the length the header gives.
        /// </summary>
        public static Packet ReadPacket(byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException(nameof(bytes));
            if (bytes.Length < Packet.HeaderSize)
                throw new InvalidDataException($"A packet has at least {Packet.HeaderSize} bytes; this one has {bytes.Length}.");

            var length = bytes[1];
            if (bytes.Length < Packet.HeaderSize + length)
                throw new InvalidDataException($"The packet says {length} payload bytes but holds {bytes.Length - Packet.HeaderSize}.");

            var payload = new byte[length];
            Array.Copy(bytes, Packet.HeaderSize, payload, 0, length);
            return new Packet((PacketCommand)bytes[0], bytes[2], payload);
        }

        /// <summary>
        /// The bytes of a packet with the value as UTF-8 text.
        /// </summary>
        public static byte[] WritePacket(PacketCommand command, byte id, string value) =>
            new Packet(command, id, Encoding.UTF8.GetBytes(value ?? string.Empty)).ToBytes();

        public static byte[] WritePacket(PacketCommand command, byte id, byte[] payload) =>
            new Packet(command, id, payload).ToBytes();
    }
}
