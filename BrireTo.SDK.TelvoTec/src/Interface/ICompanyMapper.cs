namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Company mapping service a translator is built with; the app registers it with the
    /// ServiceLocator before asking the translator factory for a translator.
    /// </summary>
    public interface ICompanyMapper
    {
    }
}
