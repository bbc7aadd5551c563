namespace BrireTo.SDK.ObviRa.Packets
{
    /// <summary>
    /// The first byte of a packet: what it asks for or reports.
    /// </summary>
    public enum PacketCommand : byte
    {
        None = 0,

        /// <summary>
        /// A command as text; the reply carries the answer as text.
        /// </summary>
        StringCommand = 1,

        /// <summary>
        /// The answer to a command: the id byte is the <see cref="PacketResponse"/> code.
        /// </summary>
        Response = 2,

        /// <summary>
        /// Asks for a file by name; the meter answers with file data packets and an end packet.
        /// </summary>
        GetFile = 3,

        FileData = 4,

        FileEnd = 5,

        /// <summary>
        /// Acknowledges a file data packet, so the meter sends the next.
        /// </summary>
        Ack = 6,

        /// <summary>
        /// The meter asks the app to play the calibration stimulus.
        /// </summary>
        PerformCalibrationStimulus = 7,

        /// <summary>
        /// The meter reports a change of an event's status; the first payload byte is the
        /// <see cref="EventStatusSource"/>.
        /// </summary>
        ReportEventStatus = 8
    }

    /// <summary>
    /// How the meter answered a command.
    /// </summary>
    public enum PacketResponse : byte
    {
        Success = 0,
        Invalid = 1,
        NakAck = 2,
        Nonexistent = 3,
        ReadOnly = 4
    }

    /// <summary>
    /// What an event status report is about.
    /// </summary>
    public enum EventStatusSource : byte
    {
        Evaluation = 0,
        Calibration = 1,
        Mode = 2
    }
}
