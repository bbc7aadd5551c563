using System;

namespace BrireTo.SDK.LorvaDex.Base
{
    /// <summary>
    /// One heat map series for a chart: a name, the band labels of the y axis, and one row of
    /// levels per time entry, with the level range the colours span.
    /// </summary>
    public class HeatSeries
    {
        public HeatSeries(string name, string[] labels, float[][] data, double min, double max)
        {
            Name = name;
            Labels = labels ?? new string[0];
            Data = data ?? new float[0][];
            Min = min;
            Max = max;
        }

        public string Name { get; }

        public string[] Labels { get; }

        public float[][] Data { get; }

        public double Min { get; }

        public double Max { get; }
    }
}
