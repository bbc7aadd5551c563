using System.Collections.Generic;

namespace DrariTec.ViewModels
{
    /// <summary>
    /// The part of a measurement record that the exposure summary reads back from its JSON form.
    /// It is read by deserializing, so it is a class despite its name.
    /// </summary>
    public class IMxxMeasurementRecord
    {
        public bool OverTime { get; set; }

        public Dictionary<string, EventTotals> EventTotalsByTagID { get; set; } = new Dictionary<string, EventTotals>();

        public class EventTotals
        {
            public int NumOccurrences { get; set; }
        }
    }
}
