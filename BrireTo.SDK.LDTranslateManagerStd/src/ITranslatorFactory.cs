/*
 * Contract for getting Hvm, Slm and Spartan translators, one getter each; only the Slm getter
 * takes an option.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Services;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.LDTranslateManagerStd
{
    public interface ITranslatorFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        IHvmTranslator GetHvmTranslator();
        [MethodImpl(MethodImplOptions.NoInlining)]
        ISlmTranslator GetSlmTranslator(bool limitMeasHist = true);
        [MethodImpl(MethodImplOptions.NoInlining)]
        ISpartanTranslator GetSpartanTranslator();
    }
}
