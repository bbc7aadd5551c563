/*
 * Builds translators on demand: each getter resolves the company and job mappers from the shared
 * ServiceLocator.Instance and hands them to a new translator, so every call returns a fresh object
 * bound to whatever mappers are registered at that moment.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.TelvoTec;
using BrireTo.SDK.TelvoTec.Core;
using BrireTo.SDK.TelvoTec.Interface;
using ServiceLocator = BrireTo.SDK.TelvoTec.Core.ServiceLocator;

namespace BrireTo.SDK.LDTranslateManagerStd
{
    public class TranslatorFactory : ITranslatorFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TranslatorFactory()
        {
            // Careful: anything referenced will be loaded!
            // Put breakpoints in static constructors to debug ad hoc loading issues
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHvmTranslator GetHvmTranslator()
        {
            var cmpMapper = ServiceLocator.Instance.Get<ICompanyMapper>();
            var jobMapper = ServiceLocator.Instance.Get<IJobMapper>();

            // The job mapper is passed first, then the company mapper, and the same order holds
            // for all three translators.
            return new HvmTranslator(jobMapper, cmpMapper);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISlmTranslator GetSlmTranslator(bool limitMeasHist = true)
        {
            var cmpMapper = ServiceLocator.Instance.Get<ICompanyMapper>();
            var jobMapper = ServiceLocator.Instance.Get<IJobMapper>();

            // limitMeasHist is forwarded unchanged, and its default of true matches the interface.
            return new SlmTranslator(jobMapper, cmpMapper, limitMeasHist);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISpartanTranslator GetSpartanTranslator()
        {
            var cmpMapper = ServiceLocator.Instance.Get<ICompanyMapper>();
            var jobMapper = ServiceLocator.Instance.Get<IJobMapper>();

            return new SpartanTranslator(jobMapper, cmpMapper);
        }
    }
}
