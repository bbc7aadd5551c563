using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec.Core
{
    /// <summary>
    /// The company mapping a translator is built with; the translators ask nothing of it.
    /// </summary>
    public class CompanyMapper : ICompanyMapper
    {
    }

    /// <summary>
    /// The job mapping a translator is built with; the translators ask nothing of it.
    /// </summary>
    public class JobMapper : IJobMapper
    {
    }
}
