using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Base
{
    /// <summary>
    /// Subclasses must supply ExecuteScriptAsync, the only abstract member, which is given a script
    /// string to run.
    /// </summary>
    public abstract class ChartDataInteropBase
    {
        private readonly int _blockSize;

        /// <summary>
        /// It returns void despite its name, so callers cannot await its completion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected abstract void ExecuteScriptAsync(string script);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ChartDataInteropBase(int blockSize)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddHeatMap(HeatSeries[] heatSeries)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddOba(float[] heatData, int series, int skipThreshold, int obaFreqs)
        {
        }

        /// <summary>
        /// Omitting skipThreshold passes int.MaxValue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddTimes(List<double> times, int skipThreshold = int.MaxValue)
        {
        }

        /// <summary>
        /// Each entry is an array of nullable doubles, so any single value may be null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddThumb(List<double?[]> thumbData)
        {
        }
    }
}
