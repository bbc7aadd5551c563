/*
 * Manifest meta block that records, besides its BlockTag, a version string and two long positions,
 * one for the end of meter data and one for the next meta block. It also holds a list of
 * MetaBlockInfo entries, each carrying its own tag, offset, length and extra info. Every member
 * except the readonly AppVersion field is an auto-property that the constructor leaves at its
 * default.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public class ManifestMetaBlock : IMetaBlock, IManifestMetaBlock
    {
        public readonly string AppVersion;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ManifestMetaBlock()
        { 
            { }
        }

        private BlockTag _blockTag;

        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _endOfMeterDataPos;

        /// <summary>
        /// Both positions are longs and stay at 0 until assigned.
        /// </summary>
        public long EndOfMeterDataPos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _nextMetaBlockPos;

        public long NextMetaBlockPos
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private string _version;

        public string Version
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private IList<MetaBlockInfo> _blockList;

        /// <summary>
        /// Null after construction; a caller must assign a list before adding entries.
        /// </summary>
        public IList<MetaBlockInfo> BlockList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
