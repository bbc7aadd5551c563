namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One comment: its text, the worksheet cell it belongs to and its time stamp in seconds and
    /// in milliseconds since the Unix epoch.
    /// </summary>
    public interface IMarkerInfo
    {
        string Content { get; set; }

        int Row { get; set; }

        int Column { get; set; }

        uint UnixTimeStamp { get; set; }

        ulong UnixTimeStampMs { get; set; }

        string Worksheet { get; set; }
    }
}
