using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.MetaData;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Meta block with the chart settings saved with a record.
    /// </summary>
    public interface IChartMetaBlock : IMetaBlock
    {
        IList<ChartInfo> Charts { get; set; }
    }
}
