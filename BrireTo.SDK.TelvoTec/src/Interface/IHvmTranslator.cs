namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Translator of the Hvm file family; the translator factory hands it out by family.
    /// </summary>
    public interface IHvmTranslator : ILDTranslator
    {
    }
}
