namespace BrireTo.SDK.LDTranslateManagerStd
{
    /// <summary>
    /// Family of a meter data file, which decides the translator that reads it.
    /// </summary>
    public enum TranslateType
    {
        Hvm,
        Slm,
        Spartan
    }
}
