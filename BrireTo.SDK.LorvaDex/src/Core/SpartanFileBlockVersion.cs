namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Version of a block of a meter data file. Versions are zero-based: v1 is 0.
    /// </summary>
    public enum SpartanFileBlockVersion
    {
        v1 = 0,
        v2 = 1,
        v3 = 2,
        v4 = 3,
        v5 = 4,
        v6 = 5,
        v7 = 6,
        v8 = 7,
        Undefined = 8,
        OverallDataV2 = v2
    }
}
