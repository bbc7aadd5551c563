/*
 * Holds one chart's description as a Newtonsoft JObject, taken in through the constructor and
 * exposed through a settable property.
 */
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// Wraps one chart's JSON description as stored in a measurement file.
    /// </summary>
    public class ChartInfo : IChartInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ChartInfo(JObject newInfo)
        {
            // Stores a reference to the given object, so later edits to it show through ChartData;
            // a null argument is kept as null.
            ChartData = newInfo;
        }

        private JObject _chartData;

        public JObject ChartData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
