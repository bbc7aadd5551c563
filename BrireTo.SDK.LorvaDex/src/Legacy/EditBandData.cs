using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// An edit band of a vibration record: the rows from StartIndex to EndIndex are excluded
    /// from the summary.
    /// </summary>
    [Serializable]
    public class EditBandData
    {
        public int Id { get; set; }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public bool Contains(int index) => index >= StartIndex && index <= EndIndex;
    }
}
