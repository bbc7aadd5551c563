using System.IO;

namespace BrireTo.SDK.VelveDor.ViewModels.FileManagement
{
    /// <summary>
    /// Reads and writes settings files, and knows the folder the current meter's files are kept in.
    /// </summary>
    public interface ISettingsFileIO
    {
        DirectoryInfo MeterFolder { get; }
    }
}
