using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// One record of a translated file: its place in the file and the record read from there.
    /// </summary>
    public interface IDataRecordInfo
    {
        string Name { get; set; }

        int Index { get; set; }

        long StartPos { get; set; }

        long EndPos { get; set; }

        int Length { get; set; }

        ILDRecord Record { get; set; }
    }
}
