namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Block ids of a meter data file; a block's tag (BlockTagSpartan) of the same name is its id.
    /// </summary>
    public enum SpartanFileBlock
    {
        DeviceInfo = 0,
        SystemSettings = 1,
        MeasSettings = 2,
        PrePostCal = 3,
        Overall = 4,
        Oba = 5,
        TimeHist = 7,
        SoundRecords = 8
    }
}
