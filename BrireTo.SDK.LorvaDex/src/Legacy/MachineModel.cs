namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Sound level meter model a record was taken with, where the translator has to correct
    /// values per model. Unknown until the translator sets it.
    /// </summary>
    public enum MachineModel
    {
        Unknown,
        SLM_2245
    }
}
