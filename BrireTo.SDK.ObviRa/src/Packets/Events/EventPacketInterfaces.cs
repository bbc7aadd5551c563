namespace BrireTo.SDK.ObviRa.Packets.Events.Interface
{
    /// <summary>
    /// A packet the meter sends on its own to report or ask for something.
    /// </summary>
    public interface IMeterEventPacket
    {
        Packet Packet { get; }
    }

    /// <summary>
    /// A status report; <see cref="Process"/> hands it to the app's listeners.
    /// </summary>
    public interface IStatusReportPacket : IMeterEventPacket
    {
        EventStatusSource Source { get; }

        /// <summary>
        /// The status bytes after the source byte.
        /// </summary>
        byte[] Status { get; }

        void Process();
    }

    /// <summary>
    /// A request of the meter for the app to act; <see cref="Perform"/> hands it to the app's
    /// listeners.
    /// </summary>
    public interface IMeterRequestPacket : IMeterEventPacket
    {
        void Perform();
    }
}
