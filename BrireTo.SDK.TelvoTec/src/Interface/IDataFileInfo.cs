using System.Collections.Generic;

namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// What a translator found in a file: where the data starts, the records read and how many
    /// records could not be read.
    /// </summary>
    public interface IDataFileInfo
    {
        long DataStart { get; set; }

        int BadRecordCount { get; set; }

        IList<IDataRecordInfo> RecordList { get; set; }
    }
}
