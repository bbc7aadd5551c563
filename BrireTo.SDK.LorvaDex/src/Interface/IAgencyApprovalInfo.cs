/*
 * Only getters are declared, so consumers can read the approval state but never change it, and
 * every value, each Invalid flag included, comes from the implementing type.
 */
namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Agency approval state of a record: the seal, the approved versions and each check that
    /// can invalidate it.
    /// </summary>
    public interface IAgencyApprovalInfo
    {
        bool HasAgencyApprovalOption { get; }
        string SealValidString { get; }
        bool IsFirmwareApproved { get; }
        string AgencyAcronym { get; }
        string PreampName { get; }
        string AgencyFirmwareVersion { get; }
        string HardwareVersion { get; }
        string FullModelString { get; }
        string MicrophoneInfo { get; }
        uint CalDateTime { get; }
        uint Timestamp { get; }
        float CertifiedMicSensitivity { get; }
        float ActualMicSensitivity { get; }
        /// <summary>
        /// SealState is a uint here, while ILDRecord.SealState is an int, so an implementation that
        /// copies it from a record must convert the value.
        /// </summary>
        uint SealState { get; }
        uint SealStateFlags { get; }
        /// <summary>
        /// Each Invalid flag is a separate bool, so several can be true at once.
        /// </summary>
        bool InvalidMerged { get; }
        bool InvalidCalibration { get; }
        bool InvalidSensitivity { get; }
        bool InvalidOption { get; }
        bool InvalidFirmware { get; }
        bool InvalidHardware { get; }
        bool InvalidMic { get; }
        bool InvalidMicCorrection { get; }
        bool InvalidMode { get; }
        bool InvalidNF30 { get; }
        bool InvalidPreamp { get; }
        bool InvalidParseError { get; }
    }
}
