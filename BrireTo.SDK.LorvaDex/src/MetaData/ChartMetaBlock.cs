/*
 * Meta block pairing a BlockTag with a list of ChartInfo entries; both are plain auto-properties,
 * and the constructor sets neither.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public class ChartMetaBlock : IMetaBlock, IChartMetaBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ChartMetaBlock()
        { 
            { }
        }

        private BlockTag _blockTag;

        public BlockTag BlockTag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private IList<ChartInfo> _charts;

        /// <summary>
        /// Starts out null, so a caller has to assign a list before adding charts; any IList
        /// implementation is accepted.
        /// </summary>
        public IList<ChartInfo> Charts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
