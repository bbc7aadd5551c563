namespace BrireTo.SDK.LorvaDex.Core
{
    // NOTE: Any value less than 0 is an error condition.
    public enum LDError
    {
        /// <summary>
        /// Negative values are errors; IO codes are negative because the 0x80000000 bit is set.
        /// </summary>
        Success = 0,                                                        // operation successful

        LibusbErrorIO                   = -1,                               // Input/output error
        LibusbErrorInvalidParam         = -2,                               // Invalid parameter
        LibusbErrorAccess               = -3,                               // Access denied (insufficient permissions)
        LibusbErrorNoDevice             = -4,                               // No such device
        LibusbErrorNotFound             = -5,                               // Entity not found
        LibusbErrorBusy                 = -6,                               // Resource busy
        LibusbErrorTimeout              = -7,                               // Operation timed out
        LibusbErrorOverflow             = -8,                               // Overflow
        LibusbErrorPipe                 = -9,                               // Pipe error
        LibusbErrorInterrupted          = -10,                              // System call interrupted (perhaps due to signal)
        LibusbErrorNoMem                = -11,                              // Insufficient memory
        LibusbErrorNotSupported         = -12,                              // Operation not supported or unimplemented on this platform
        LibusbErrorOther                = -99,                              // Other error

        /// <summary>
        /// Counted down from -99, so 831NotFound is -101 and ExceptionThrown is -104.
        /// </summary>
        SbcusbError831NotFound          = LibusbErrorOther - 2,             // USB 831 not found
        SbcusbErrorNoMemory             = LibusbErrorOther - 3,             // generic no memory could be allocated for a data transfer
        SbcusbErrorReadWrongSize        = LibusbErrorOther - 4,             // not all the bytes expected were transferred which is an error
        SbcusbErrorExceptionThrown      = LibusbErrorOther - 5,             // an exception was thrown
        SBCTCPErrorUnknownCommand       = -201,		                        // command number is unknown

        SBCTCPErrorStartingClientSocket = -202,		                        // there is a problem starting the client socket

        SBCTCPErrorReadingClientSocket  = -203, 		                    // there is a problem reading from the client socket

        SBCTCPErrorStartingListeningSocket = -204,                          // there is a problem starting the listening socket
        SBCTCPErrorCommandToSmall       = -205,                             // command packet is too small (bigger the max allowed)
        SBCTCPErrorBadWriteResponseCode = -206,	                            // bad server response to the LdWritePacket command from the client

        SBCTCPErrorBadWriteBufferLength = -207,	                            // the send or the optional receive buffer is illegaly null or has length 0

        SBCTCPErrorBadWriteBuffer       = -208, 	                        // buffer being written is bad

        SBCTCPErrorBadParameters        = -209,                             // there are some badparameters

        SBCTCPErrorCommandWriteSizeMismatch = -210,	                        // sent number of bytes not equal to requested number of bytes to send

        SBCTCPErrorCommandReadSizeToBig = -211,                             // response from server is to large for pc memory buffer

        SBCTCPErrorCommandWrongSize     = -212,		                        // expected size doesn't match actual size

        SBCTCPErrorCommandNoMemory      = -213,                             // pc has run out of memory

        SBCTCPErrorCommandBufferTooSmall = -214,		                    // command buffer is too small to process the transfer

        SBCTCPErrorCommandThreadCreateFailed = -215,		                // failed to create reader thread that waits for data from server

        SBCTCPErrorBadConfirm           = -216,                             // bad confirm from server

        SBCTCPErrorTransferAborted      = -217,		                        // the transfer was aborted by the user

        SBCTCPErrorSocketLost           = -218,		                        // tcp socketfd is otherwise lost

        SBCTCPErrorInvalidBufferSize    = -219,

        SBCTCPErrorNoAccess             = -220,                             // the folder can not be accessed.  not allowed to open the folder

        SBCTCPErrorStickyBitSet         = -221,                             // the item is sticky can never be deleted
        SBCTCPErrorNameTooLong          = -222,		                        // the name is too long.
        SBCTCPErrorNoEntity             = -223,		                        // when checking a folder it did not exist.  (even after trying to create it)

        SBCTCPErrorNoDirectory          = -224,		                        // file is not a directory. (i.e. when trying to remove all entities in the directory, it wasn't)
        SBCTCPErrorReadOnly             = -225,		                        // readonly applied here (i.e. can't delete the file)
        SBCTCPErrorFailedToSetSendingTimeOut = -226,	                    // failed to set the sending timeout
        SBCTCPErrorFailedToSetSendBuffer = -227,		                    // failed to set the send buffer to zero
        SBCTCPErrorFailedToSetLingerOption = -228,	                        // failed to set the linger option
        SBCTCPErrorFailedToSetReceivingTimeOut = -229,
        SBCTCPErrorFault                = -230,

        SBCTCPErrorException            = -231,
        SBCTCPErrorMemoryRecoveryActive = -232,
        SBCTCPErrorNumCommandsLessThanOne = -233,
        SBCTCPErrorClientSocketGracefullyShutDown = -234,
        SBCTCPErrorWrongChannel         = -235,	                            // errors with this occur if the server is sending out packets and their channels don't match what is expected
        SBCTCPAckWrongSize              = -236,
        SBCTCPErrorReadBufferTimeout    = -237,		                        // parameter for buffer reads is getting set to zero
        SBCTCPErrorAudioPacketRequestedTheOldWay = -238,		            // error occurs if the server requests the audio packet with the obsolete command
        SBCTCPErrorUdpServerNotCreated  = -239,
        SBCTCPErrorUnknownVariableType  = -240,
        SBCTCPErrorBadVersionSize       = -241,
        SBCTCPErrorLowBattery           = -242,		                        // make sure the battery is charged before attempting continuing operation
        SBCTCPErrorSBCDaemonBadCRC      = -243,		                        // bad CRC from SBCdaemon
        SBCTCPErrorCopyFailed           = -244,		                        // failed to copy the file
        SBCTCPErrorChModFailed          = -245,		                        // failed to change the file permissions
        SBCTCPErrorRemoveFailed         = -246,		                        // failed to remove the file
        SBCTCPErrorExpectingNonNullPointer = -247,	                        // expecting non-null pointer but got a null pointer
        SBCTCPErrorExpectingNullPointer = -248,		                        // expecting null pointer but got a non-null pointer
        SBCTCPErrorResponseTooSmall     = -249,		                        // response is not what is expected
        SBCTCPErrorFileNameTryExceeded  = -250,		                        // exceeded number of allowed tries before giving up on a unique file name
        /// <summary>
        /// Negative, like the other codes here, so a check for less than 0 sees it as an
        /// error.
        /// </summary>
        SBCTCPErrorBootModeFailure      = -251,                             // see BootErrorCodes_t for more info
        SBCTCPErrorUnknownError         = -252,		                        // something went wrong
        SBCTCPErrorBadPassword          = -253,		                        // incorrect password for session
        DWNLDErrorDownloadPrepFailed    = -254,                             // encountered problem with LdDownloadPrep
        DWNLDErrorDownloadTimedOut      = -255,                             // download time out, user can go to a different page check saved progress
        DWNLDErrorFailedToDeleteFile    = -256,                             // download deleted the file due to no user interaction
        SBCTCPUpdateErrorFailedToReboot = -301,		                        // ldUpdate failed when building flowcontrol folder
        SBCTCPUpdateErrorFailedToVerifyRomFile = -302,		                // ldUpdate failed when verifying rom file
        SBCTCPUpdateErrorFailedToWriteImageToRam = -303,		            // ldUpdate failed when writing rom file to ram
        SBCTCPUpdateErrorFailedToWriteImageToFlash = -304,		            // ldUpdate failed when writing rom file to flash
        SBCTCPUpdateErrorFailedToEnableWriteModeInFlash = -305,		        // ldUpdate failed when trying to enable flash write mode

        ///////////////////////////////////////////////////////////////////////
        // Http Api Error Codes
        ///////////////////////////////////////////////////////////////////////
        HttpLdNoResponse = 401,
        HttpLdUnknownErrorCode = 402,
        HttpLdNoErrorCode = 403,
        HttpLdIncompleteResponse = 404,
        HttpLdInvalidJson = 405,
        HttpLdKeyNotFound = 406,
        HttpLdExpectedJsonNotFound = 407,
        HttpLdStreamClosed = 408,

        ///////////////////////////////////////////////////////////////////////
        // IO Error Codes
        // from BrireTo.SDK.LorvaDex.Core.IoErrorCodes_t
        // a fixed base code combined with the IO error offset
        ///////////////////////////////////////////////////////////////////////
        IoErrorSuccess = 0,
        IoErrorModified = 1,
        IoErrorMoreData = 2,
        /// <summary>
        /// Base 0x80035000 with the code in the low bits, so Unknown is 0x80035001; these values
        /// are negative as int.
        /// </summary>
        IoErrorUnknown                  = (unchecked((int)0x80035000) | 1),
        IoErrorNotImplemented           = (unchecked((int)0x80035000) | 2),
        IoErrorDeviceNotFound           = (unchecked((int)0x80035000) | 3),
        IoErrorInvalidDeviceId          = (unchecked((int)0x80035000) | 4),
        IoErrorIoError                  = (unchecked((int)0x80035000) | 5),
        IoErrorIllegalWriteWrite        = (unchecked((int)0x80035000) | 6),
        IoErrorOutOfMemory              = (unchecked((int)0x80035000) | 7),
        IoErrorEmptyBuffer              = (unchecked((int)0x80035000) | 8),
        IoErrorConnectionInUse          = (unchecked((int)0x80035000) | 9),
        IoErrorFileAlreadyOpen          = (unchecked((int)0x80035000) | 10),
        IoErrorInstrumentInUse          = (unchecked((int)0x80035000) | 11),
        IoErrorFailedOpenFile           = (unchecked((int)0x80035000) | 12),
        IoErrorFailedDownload           = (unchecked((int)0x80035000) | 14),
        IoErrorSetFileIndex             = (unchecked((int)0x80035000) | 15),
        IoErrorGetFileInfo              = (unchecked((int)0x80035000) | 16),
        IoErrorCreateThread             = (unchecked((int)0x80035000) | 17),
        IoErrorInvalidArgument          = (unchecked((int)0x80035000) | 18),
        IoErrorInvalidAck               = (unchecked((int)0x80035000) | 21),
        IoErrorInvalidDir               = (unchecked((int)0x80035000) | 22),
        IoErrorFailedWrite              = (unchecked((int)0x80035000) | 23),
        IoErrorFailedRead               = (unchecked((int)0x80035000) | 24),
        IoErrorCancelByUser             = (unchecked((int)0x80035000) | 25),
        IoErrorMeterInBootMode          = (unchecked((int)0x80035000) | 26),
        IoErrorAccessDenied             = (unchecked((int)0x80035000) | 27),
        IoErrorDeviceBusy               = (unchecked((int)0x80035000) | 28),
        IoErrorCommunicationInterrupted = (unchecked((int)0x80035000) | 29),
        IoErrorNotSupported             = (unchecked((int)0x80035000) | 30),
        IoErrorCommunicationOverflow    = (unchecked((int)0x80035000) | 31),
        IoErrorUsbPipeError             = (unchecked((int)0x80035000) | 32),
        IoErrorTimeout                  = (unchecked((int)0x80035000) | 33),
        IoErrorNotConnected             = (unchecked((int)0x80035000) | 34),
        IoErrorConnectionTimeout        = (unchecked((int)0x80035000) | 35),
        IoErrorNotCached                = (unchecked((int)0x80035000) | 36),
        IoErrorDeprecated               = (unchecked((int)0x80035000) | 37),
        IoErrorInvalidState             = (unchecked((int)0x80035000) | 38),
        IoErrorBufferIsTooSmall         = (unchecked((int)0x80035000) | 39),
        IoErrorCommunicationChannelBusy = (unchecked((int)0x80035000) | 40),
        IoErrorDownloadInterrupted      = (unchecked((int)0x80035000) | 41),
        IoErrorTagsDoNotMatch           = (unchecked((int)0x80035000) | 48),
        IoErrorSetLanguage              = (unchecked((int)0x80035000) | 49),
        IoErrorGetDeviceIo              = (unchecked((int)0x80035000) | 50),
        IoErrorDuplicateFileName        = (unchecked((int)0x80035000) | 51),
        IoErrorFileOperationFailed      = (unchecked((int)0x80035000) | 52),
        IoErrorFileLocked               = (unchecked((int)0x80035000) | 53),
        IoErrorSettingsMismatch         = (unchecked((int)0x80035000) | 54),
        IoErrorIgnoredLastResponse      = (unchecked((int)0x80035000) | 55),
        IoErrorOptionsMismatch          = (unchecked((int)0x80035000) | 56),
        IoErrorMissingArgument          = (unchecked((int)0x80035000) | 57),
        IoErrorUnauthorized             = (unchecked((int)0x80035000) | 58),
        IoErrorLoggedIn                 = (unchecked((int)0x80035000) | 59),
        IoErrorLoggedOut                = (unchecked((int)0x80035000) | 60),
        IoErrorInvalidSessionId         = (unchecked((int)0x80035000) | 61),
        IoErrorConnectionBroken         = (unchecked((int)0x80035000) | 62),
    }
}
