namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Set-up of the statistical level distribution (Ln) a meter computes on each period: level
    /// range and resolution of the bins, the special bin indices and the percentiles reported.
    /// </summary>
    public interface ILnStatConfig
    {
        int BinsPerdB { get; set; }

        float BinResolutiondB { get; set; }

        float LowerdB { get; set; }

        float UpperdB { get; set; }

        float SpandB { get; set; }

        int NumStatBins { get; set; }

        int NumLnStatBins { get; set; }

        int UnderBin { get; set; }

        int OverBin { get; set; }

        float MinPercent { get; set; }

        float MaxPercent { get; set; }

        int NumSpectra { get; set; }
    }
}
