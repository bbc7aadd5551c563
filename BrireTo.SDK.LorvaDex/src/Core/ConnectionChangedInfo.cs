/*
 * Pairs the current and previous ILDConnection for a connection change, each assigned through a
 * set-only property.
 */
using BrireTo.SDK.LorvaDex.Interface;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class ConnectionChangedInfo
    {
        private ILDConnection _current;
        private ILDConnection _previous;

        public ILDConnection Current { [MethodImpl(MethodImplOptions.NoInlining)] set { _current = value; } }
        public ILDConnection Previous { [MethodImpl(MethodImplOptions.NoInlining)] set { _previous = value; } }

        /// <summary>
        /// Leaves both connections null until their setters run.
        /// </summary>
        public ConnectionChangedInfo()
        {
        }
    }
}
