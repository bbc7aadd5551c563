namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Device core states; the numbers come from the device and must not be renumbered.
    /// </summary>
    public enum CoreState
    {
        Recovery        = -1,       //!< Recovery mode

        Error           = 0,        //!< Fatal error occurred

        Initializing    = 1,        //!< Initializing data

        Stopped         = 2,        //!< Measurements off, data was not stored
        /// <summary>
        /// StopReset must stay 3, as its own note requires.
        /// </summary>
        StopReset       = 3,        //!< Reset (must be 3 for download utility purposes)
        StopStored      = 4,        //!< Measurements off, data was stored

        Waiting         = 5,        //!< Terminal waiting for data measurement state change (i.e. start/stop)

        Running         = 6,        //!< Continuous mode, measurements running
        Paused          = 7,        //!< Continuous mode, measurements paused
        /// <summary>
        /// Shares the value 7 with Paused, so converting 7 to a name may give either one.
        /// </summary>
        PrevOk          = 7,
        Sleeping        = 8,        //!< Measurement sleeping before acquisition begins (UI)

        Calibrating     = 9,        //!< Calibration mode
        Recording       = 10,       //!< Record mode

        RecordDone      = 11,       //!< Record mode complete
        Playing         = 12,       //!< Audio play mode
        CheckingCal     = 13,       //!< Checking calibration
        USBRC0          = 14,       //!< File transfer mode

        WaitFileRecovery = 15,      //!< LD Corewaiting for completion of file recovery

        Maintenance = 16,           //!< Temporary state for mantainence mode
        RestorePrev = 17,           // for restoring to previous state
    }
}
