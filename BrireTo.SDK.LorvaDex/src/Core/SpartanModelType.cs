namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Meter model a block-structured data file was measured with, as its overall data gives it.
    /// </summary>
    public enum SpartanModelType
    {
        DB_730,
        DB_Duo
    }
}
