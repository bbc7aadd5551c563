using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// A note or overload mark the meter stored with a record, at a time and a row of the
    /// history.
    /// </summary>
    [Serializable]
    public class MeterAnnotation
    {
        public DateTime Time { get; set; }

        public int Row { get; set; }

        public string Text { get; set; } = string.Empty;
    }
}
