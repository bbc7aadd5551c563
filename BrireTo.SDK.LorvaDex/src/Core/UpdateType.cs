namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// What a meter update sends: firmware, an options file, the integrated ET add-on, or firmware
    /// to a meter in DFU mode.
    /// </summary>
    public enum UpdateType
    {
        Firmware,
        Options,
        IntEt,
        DfuMode
    }
}
