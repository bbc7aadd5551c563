namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Type approval agency a meter or a record is approved under. The values fit the three-bit
    /// agency code a meter stores; Default (0) means no agency.
    /// </summary>
    public enum Agency
    {
        Default = 0,
        ETL = 1,
        CSA = 2,
        OIML = 3,
        BIT = 4,
        CaliforniaNRRL = 5
    }
}
