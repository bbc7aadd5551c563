/*
 * Contract for translating a named binary file of the given TranslateType into a pair of a
 * ServiceReply and a list of ILDRecord, shaped by the flags passed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Services;
using System.Collections;

namespace BrireTo.SDK.LDTranslateManagerStd.Interface
{
    public interface ITranslateManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Tuple<ServiceReply, IList<ILDRecord>> TranslateBinaryData(TranslateType type, string fileName, bool propsOnly, bool autoMerge, bool overallOnly, bool getOptionsFromUser = false);
    }
}
