namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// 64-bit tag at the start of each block of a meter file. NONE_DEFINED (0) means no block.
    /// The event block tags are also compared as 16-bit values, so they stay below 0x10000.
    /// </summary>
    public enum BlockTag : ulong
    {
        NONE_DEFINED = 0,
        MT_Wav = 1,
        MT_Dt = 2,
        MT_DataType_Legacy = 3,
        DMT_DataType = 4,
        DMT_MachineId = 5,
        DMT_Events = 6,
        MTB_System = 7,
        MTB_User = 8,
        MT_SystemSettings = 9,
        MT_UserSettings = 10,
        MT_MeasurementSettings = 11,
        MT_LockedSettings = 12,
        MT_Settings = 13,
        MT_SessionLogBlockTag = 14,
        MT_FileManifest = 15,
        MT_Manifest = 16,
        MT_RawMeasHist = 17,
        MT_Overall = 18,
        MT_OverallFatigue = 19,
        MT_Run = 20,
        MT_FatigueHeader = 21,
        MT_FatigueSeries = 22,
        MT_SectionStart = 23,
        MT_TimeHist = 24,
        MT_Sound = 25,
        BlockEndTag = 26,
        ParamMaxTag = 27,
        EventTag = 28,
        EventTimeHistoryTag = 29
    }
}
