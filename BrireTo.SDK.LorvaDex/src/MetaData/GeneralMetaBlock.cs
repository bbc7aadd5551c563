/*
 * Pairs a block tag with one GeneralInfo object that holds the job notes; the empty constructor
 * leaves both properties at their defaults.
 */
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// Metadata block that carries the general job notes.
    /// </summary>
    public class GeneralMetaBlock : IMetaBlock, IGeneralMetaBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeneralMetaBlock()
        { 
            { }
        }

        private BlockTag _blockTag;

        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private GeneralInfo _generalInfo;

        /// <summary>
        /// Holds a reference to the GeneralInfo object, so edits made through it change the
        /// caller's object; it is null until assigned.
        /// </summary>
        public GeneralInfo GeneralInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
