using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrireTo.SDK.LorvaDex.Base
{
    /// <summary>
    /// Subclasses must supply ExecuteScriptAsync, the only abstract member, which is given a script
    /// string to run. The data goes to the chart page's script as calls of addTimes(times) and
    /// addThumb(rows), each with at most the block size of items, in order, as JSON.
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
            _blockSize = blockSize > 0 ? blockSize : int.MaxValue;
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
        /// Omitting skipThreshold passes int.MaxValue. Past skipThreshold times, only every n-th
        /// is sent, so that at most skipThreshold go.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddTimes(List<double> times, int skipThreshold = int.MaxValue)
        {
            var step = skipThreshold > 0 && times.Count > skipThreshold ? (times.Count + skipThreshold - 1) / skipThreshold : 1;
            var sent = new List<double>();
            for (var i = 0; i < times.Count; i += step)
            {
                sent.Add(times[i]);
            }

            SendInBlocks("addTimes", sent);
        }

        /// <summary>
        /// Each entry is an array of nullable doubles, so any single value may be null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddThumb(List<double?[]> thumbData)
        {
            SendInBlocks("addThumb", thumbData);
        }

        private void SendInBlocks<T>(string function, List<T> items)
        {
            for (var at = 0; at < items.Count; at += _blockSize)
            {
                var block = items.GetRange(at, System.Math.Min(_blockSize, items.Count - at));
                ExecuteScriptAsync($"{function}({JsonConvert.SerializeObject(block)})");
            }
        }
    }
}
