/*
 * Internal class with only a parameterless constructor and no other members.
 */
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    internal class LDStructs
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDStructs() : base()
        { }
    }
}
