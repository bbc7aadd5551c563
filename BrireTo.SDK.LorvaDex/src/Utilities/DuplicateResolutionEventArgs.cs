/*
 * Names two records by numeric id, an original and its duplicate, for handlers that resolve the
 * pair. Both ids are set after the parameterless constructor.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Runtime.CompilerServices;

    public partial class DuplicateResolutionEventArgs : EventArgs
    {
        /// <summary>
        /// Id of the record kept as the original; it stays 0 until set.
        /// </summary>
        private int _originalId;
        /// <summary>
        /// Id of the duplicate record; it also stays 0 until set.
        /// </summary>
        private int _duplicateId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DuplicateResolutionEventArgs()
        {
        }

        public int OriginalID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._originalId = value;
        }

        public int DuplicateID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._duplicateId = value;
        }
    }
}
