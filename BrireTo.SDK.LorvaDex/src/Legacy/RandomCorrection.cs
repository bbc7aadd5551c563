namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Random incidence correction setting.
    /// </summary>
    public enum RandomCorrection
    {
    }
}
