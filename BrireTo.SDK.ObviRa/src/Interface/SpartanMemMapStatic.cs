namespace BrireTo.SDK.ObviRa.Interface
{
    /// <summary>
    /// The values of a Spartan meter's memory map that do not change while it runs.
    /// </summary>
    public class SpartanMemMapStatic
    {
        public SpartanMemMapStatic(FirmwareVersionNumber fwVersion, string hwVersion)
        {
            FWversion = fwVersion;
            HWversion = hwVersion;
        }

        public FirmwareVersionNumber FWversion { get; }

        public string HWversion { get; }
    }
}
