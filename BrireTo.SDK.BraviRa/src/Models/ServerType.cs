namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// How a daemon runs: as a process this application starts, or as a system service.
    /// </summary>
    public enum ServerType
    {
        Process,
        Service
    }
}
