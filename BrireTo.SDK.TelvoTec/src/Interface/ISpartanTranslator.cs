namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Translator of the Spartan file family; the translator factory hands it out by family.
    /// </summary>
    public interface ISpartanTranslator : ILDTranslator
    {
    }
}
