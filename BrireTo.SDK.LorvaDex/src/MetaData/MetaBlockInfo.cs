/*
 * Describes one meta block by tag, offset, length and an extra info string, with each property
 * reading and writing its own private field. The tag constructor sets offset and length to -1. The
 * parameterless one leaves them at 0, the tag at its default and ExtraInfo null.
 */
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public partial class MetaBlockInfo : IMetaBlock, IMetaBlockInfo
    {
        private BlockTag _blockTag;
        private long _offset;
        private long _length;
        private string _extraInfo;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MetaBlockInfo()
        { 
            {  }
        }

        /// <summary>
        /// new MetaBlockInfo(tag) gives Offset -1 and Length -1, whereas new MetaBlockInfo() gives
        /// 0 and 0, so code reading these values can tell the two cases apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MetaBlockInfo(BlockTag tag)
        { 
            {
                _blockTag = tag;
                _offset = -1;
                _length = -1;
            }
        }

        /// <summary>
        /// Setters store values without checks, so a negative Offset or Length is accepted.
        /// </summary>
        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _blockTag;
            set => _blockTag = value;
        }

        public long Offset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _offset;
            set => _offset = value;
        }

        public long Length
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _length;
            set => _length = value;
        }

        public string ExtraInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _extraInfo;
            set => _extraInfo = value;
        }
    }
}
