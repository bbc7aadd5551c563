namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Agency (type approval) state of a meter.
    /// </summary>
    public interface IAgencySupport
    {
        bool IsAgencySupportEnabled { get; set; }
        bool IsFirmwareAgencyApproved { get; set; }
    }
}
