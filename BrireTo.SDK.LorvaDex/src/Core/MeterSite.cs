using Newtonsoft.Json;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Where a meter is installed.
    /// </summary>
    public class MeterSite
    {
        public MidasSite Midas { get; set; } = new MidasSite();
    }

    /// <summary>
    /// The site as the connection server's beacons know it.
    /// </summary>
    public class MidasSite
    {
        /// <summary>
        /// Name a site has until a meter reports its own.
        /// </summary>
        public const string DefaultName = "Easel site";

        public string Name { get; set; } = DefaultName;

        public SiteVault Vault { get; set; } = new SiteVault();
    }

    /// <summary>
    /// The identifiers recorded for the meter installed at a site.
    /// </summary>
    public class SiteVault
    {
        /// <summary>
        /// The identifier the meter reports for itself.
        /// </summary>
        public string MeterSerialNumber { get; set; }

        /// <summary>
        /// The serial number of the device.
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
