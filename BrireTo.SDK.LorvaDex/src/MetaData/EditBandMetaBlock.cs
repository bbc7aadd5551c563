/*
 * Meta block holding edit bands in a SortedList keyed by int, together with its BlockTag and an
 * EndAdjusted flag. All three are auto-properties that the constructor leaves at their defaults.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public class EditBandMetaBlock : IMetaBlock, IEditBandMetaBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EditBandMetaBlock()
        { 
            { }
        }

        private BlockTag _blockTag;

        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private SortedList<int, EditBandInfo> _editBands;

        /// <summary>
        /// SortedList keeps EditBandInfo values in ascending key order, and its Add throws
        /// ArgumentException for a key already present. EditBands is null until a caller assigns a
        /// list.
        /// </summary>
        public SortedList<int, EditBandInfo> EditBands
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private bool _endAdjusted;

        public bool EndAdjusted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
