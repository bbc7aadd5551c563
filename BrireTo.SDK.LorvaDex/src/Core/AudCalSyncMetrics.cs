/*
 * Holds four add and update counters, split between the PC and the other side, each written
 * through a set-only property.
 */
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class AudCalSyncMetrics
    {
        /// <summary>
        /// Each counter starts at -1 rather than the default 0, so a count that was never assigned
        /// differs from a real zero.
        /// </summary>
        private int _addedOnPC = -1;
        private int _updatedOnPC = -1;
        private int _addedOnOther = -1;
        private int _updatedOnOther = -1;

        public int AddedOnPC { [MethodImpl(MethodImplOptions.NoInlining)] set { _addedOnPC = value; } }
        public int UpdatedOnPC { [MethodImpl(MethodImplOptions.NoInlining)] set { _updatedOnPC = value; } }
        public int AddedOnOther { [MethodImpl(MethodImplOptions.NoInlining)] set { _addedOnOther = value; } }
        public int UpdatedOnOther { [MethodImpl(MethodImplOptions.NoInlining)] set { _updatedOnOther = value; } }
    }
}
