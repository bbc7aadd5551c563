using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// One edit band: a range of time history entries (Begin..End, with their time stamps) whose
    /// levels are shifted by Offset dB. The Prev* members hold the values before the last edit so
    /// it can be undone; -1 means no previous value.
    /// </summary>
    public interface IEditBandInfo
    {
        int Id { get; set; }

        EditBandAction Action { get; set; }

        EditBandAction PrevAction { get; set; }

        int Begin { get; set; }

        long BeginTime { get; set; }

        int End { get; set; }

        long EndTime { get; set; }

        int PrevBegin { get; set; }

        long PrevBeginTime { get; set; }

        int PrevEnd { get; set; }

        long PrevEndTime { get; set; }

        float Offset { get; set; }

        float PrevOffset { get; set; }

        bool LastBand { get; set; }
    }
}
