/*
 * Lists result codes for service operations as consecutive integers from 0 to 0x19, with Undefined
 * set to -1, outside that run. Some members carry a DisplayString attribute naming a text key, and
 * others carry none.
 */
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Services
{
    public enum ServiceResponse
    {
        /// <summary>
        /// The success-named codes are 0, 1, 2 and 0x19 (25), so a test for Success alone treats
        /// the other three as non-success.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Only members with this attribute carry a display name key, so code that reads it has to
        /// handle members that have none.
        /// </summary>
        [DisplayString(Name = "GIDS_success")]
        Success = 0x00000000,
        [DisplayString(Name = "GIDS_successWithTruncation")]
        SuccessWithTruncation= 0x00000001,
        [DisplayString(Name = "GIDS_successWithParseError")]
        SuccessWithParseError= 0x00000002,
        MultiRecord= 0x00000003,
        StatusUpdateFail = 0x00000004,
        ConnectionFail = 0x00000005,
        BadFileName = 0x00000006,
        [DisplayString(Name = "GIDS_badFileFormat")]
        BadFileFormat = 0x00000007,
        FileOpenFail = 0x00000008,
        CommunicationError = 0x00000009,
        ConfigUpdateFail = 0x0000000A,
        UploadFirmwareFileFail = 0x0000000B,
        UpgradeFirmwareFail = 0x0000000C,
        UpgradeSBCDaemonFail = 0x0000000D,
        DeleteFirmwareFileFail = 0x0000000E,
        RebootSlmFail = 0x0000000F,
        DownloadFail = 0x00000010,
        [DisplayString(Name = "GIDS_failUnknownException")]
        TranslationFail = 0x00000011,
        [DisplayString(Name = "GIDS_failParseError")]
        TranslationParseFail = 0x00000012,
        [DisplayString(Name = "GIDS_errorInCriticalSections")]
        TranslationCriticalFail = 0x00000013,
        TranslationSuspicious = 0x00000014,
        DeleteDownloadFileFailed = 0x00000015,
        CommandFailed = 0x00000016,
        [DisplayString(Name = "GIDS_failOutOfMemory")]
        OutOfMemoryError = 0x00000017,
        [DisplayString(Name = "GIDS_firmwareObsolete")] 
        ObsoleteFirmware = 0x00000018,
        SuccessNoFilesToDownload = 0x00000019,
    }
}
