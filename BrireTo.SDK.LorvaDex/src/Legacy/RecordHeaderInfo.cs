using System;

namespace BrireTo.SDK.LorvaDex.Legacy
{
    /// <summary>
    /// Header of a record: the meter clock (seconds) when the record was written, if it was set.
    /// </summary>
    [Serializable]
    public class RecordHeaderInfo
    {
        public uint? CurrentDateTime { get; set; }
    }
}
