namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// File-level tags; they are numbered separately from BlockTagSpartan, so Overall is 0 here and
    /// 4 there.
    /// </summary>
    public enum FileTagSpartan
    {
        Overall = 0x00,             // 0x00 - TAG_OVERALL
        SessionLog = 0x01,          // 0x01 - TAG_SESSION_LOG
        Notes = 0x02,               // 0x02 - TAG_NOTES
        TimeHistory = 0x03,         // 0x03 - TAG_TIME_HIST
        SoundRecords = 0x04,        // 0X04 - TAG_SOUND_RECORDS
        Manifest = 0x05,            // 0x05 - TAG_MANIFEST
        MeasHist = 0x06,            // 0x06 - TAG_MEAS_HIST_DATA
        AgencyApproval = 0x07,      // 0x07 - TAG_AGENCY_APPROVAL
    }
}
