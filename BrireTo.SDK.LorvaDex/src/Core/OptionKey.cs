namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Names of the options read and written through IPersistenceManager.GetValue and SetValue.
    /// </summary>
    public enum OptionKey
    {
        MeterEntries,
        MeterEntriesParseSuccess,
        IsMeterEntriesRedundant,
        TriggerTime,
        TriggerWindow,
        HighPort,
        NetworkRetestCount,
        PerformRTCCorrection,
        KeepUSBDeviceTimeAccurate
    }
}
