/*
 * Defines the packets a meter sends on its own: one asks for a calibration stimulus, and three
 * status reports differ only in the source they pass to their base. Perform or Process publishes
 * the packet object itself, so listeners get the whole packet.
 */
using BrireTo.SDK.ObviRa.Abstract;
using BrireTo.SDK.ObviRa.Packets.Events.Interface;

namespace BrireTo.SDK.ObviRa.Packets.Events
{
    /// <summary>
    /// The meter asks the app to play the calibration stimulus described by the payload.
    /// </summary>
    public class PerformCalibrationStimulusPacket : EventPacketBase, IMeterRequestPacket
    {
        /// <summary>
        /// The received bytes go to the base together with the fixed PerformCalibrationStimulus
        /// command.
        /// </summary>
        public PerformCalibrationStimulusPacket(byte[] bytes)
            : base(bytes, PacketCommand.PerformCalibrationStimulus)
        {
        }

        public void Perform() => Publish(this);
    }

    public class ReportEvaluationStatusPacket : StatusReportPacketBase
    {
        /// <summary>
        /// Evaluation is the source with byte value 0.
        /// </summary>
        public ReportEvaluationStatusPacket(byte[] bytes)
            : base(bytes, EventStatusSource.Evaluation)
        {
        }

        public override void Process() => Publish(this);
    }

    public class ReportCalibrationStatusPacket : StatusReportPacketBase
    {
        public ReportCalibrationStatusPacket(byte[] bytes)
            : base(bytes, EventStatusSource.Calibration)
        {
        }

        public override void Process() => Publish(this);
    }

    public class ReportModeStatusPacket : StatusReportPacketBase
    {
        public ReportModeStatusPacket(byte[] bytes)
            : base(bytes, EventStatusSource.Mode)
        {
        }

        public override void Process() => Publish(this);
    }
}
