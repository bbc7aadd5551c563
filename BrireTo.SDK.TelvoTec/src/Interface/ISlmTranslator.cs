namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Translator of the Slm file family; the translator factory hands it out by family.
    /// </summary>
    public interface ISlmTranslator : ILDTranslator
    {
    }
}
