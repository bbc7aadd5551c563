/*
 * Holds a block tag and a list of MarkerInfo comment markers as settable properties; the
 * constructor sets neither, so both stay at their defaults until assigned.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Xml.Serialization;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// Metadata block holding the comment markers placed on a measurement.
    /// </summary>
    public class CommentMetaBlock : IMetaBlock, ICommentMetaBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommentMetaBlock()
        { 
            {  }
        }

        private BlockTag _blockTag;

        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private List<MarkerInfo> _markers;

        /// <summary>
        /// The list is exposed directly, so callers add or remove markers in place; a null Markers
        /// has to be assigned before items are added.
        /// </summary>
        public List<MarkerInfo> Markers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
