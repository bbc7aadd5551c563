namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// The step a settings push reports.
    /// </summary>
    public enum PushStatus
    {
        sPUSH_START,
        sSEND_READY,
        sSTATUS_READY,
        sPUSH_DONE,
        sPARAMETER_ERROR
    }

    /// <summary>
    /// How sending settings to a meter ended.
    /// </summary>
    public enum SdSend
    {
        SDSEND_OK,
        SDSEND_SEND_CANCELLED,
        SDSEND_COMM_ERROR
    }

    /// <summary>
    /// How the whole settings push ended, as the dialog sees it.
    /// </summary>
    public enum SdSendCompletion
    {
        SDSEND_OK,
        SDSEND_COMM_ERROR
    }
}
