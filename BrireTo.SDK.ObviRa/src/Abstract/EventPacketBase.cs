using System;
using System.IO;
using ReactiveUI;
using BrireTo.SDK.ObviRa.Packets;
using BrireTo.SDK.ObviRa.Packets.Events.Interface;

namespace BrireTo.SDK.ObviRa.Abstract
{
    /// <summary>
    /// A meter event packet read from its bytes. Handing it on sends it on the ReactiveUI message bus,
    /// where the app listens for the packet's type.
    /// </summary>
    public abstract class EventPacketBase : IMeterEventPacket
    {
        protected EventPacketBase(byte[] bytes, PacketCommand expected)
        {
            Packet = PacketHelpers.ReadPacket(bytes);
            if (Packet.Command != expected)
                throw new InvalidDataException($"Expected a {expected} packet, got {Packet.Command}.");
        }

        public Packet Packet { get; }

        /// <summary>
        /// Sends the packet, as its own type, to the listeners on the message bus.
        /// </summary>
        protected void Publish<TPacket>(TPacket packet) where TPacket : EventPacketBase
        {
            MessageBus.Current.SendMessage(packet);
        }
    }

    /// <summary>
    /// An event status report of one source.
    /// </summary>
    public abstract class StatusReportPacketBase : EventPacketBase, IStatusReportPacket
    {
        protected StatusReportPacketBase(byte[] bytes, EventStatusSource expected)
            : base(bytes, PacketCommand.ReportEventStatus)
        {
            if (Packet.Payload.Length < 1)
                throw new InvalidDataException("A status report names its source in its first payload byte.");

            Source = (EventStatusSource)Packet.Payload[0];
            if (Source != expected)
                throw new InvalidDataException($"Expected a {expected} status report, got {Source}.");

            Status = new byte[Packet.Payload.Length - 1];
            Array.Copy(Packet.Payload, 1, Status, 0, Status.Length);
        }

        public EventStatusSource Source { get; }

        public byte[] Status { get; }

        /// <summary>
        /// The first status byte (the status code); 0 when there is none.
        /// </summary>
        public byte StatusCode => Status.Length > 0 ? Status[0] : (byte)0;

        public abstract void Process();
    }
}
