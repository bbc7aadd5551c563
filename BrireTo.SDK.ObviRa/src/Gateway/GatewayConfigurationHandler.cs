using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Gateway
{
    /// <summary>
    /// Reads the gateway's configuration from the application options: the user's profile and the
    /// gateway's own settings. Without options both keep their defaults.
    /// </summary>
    public class GatewayConfigurationHandler
    {
        public const string IsAgencySupportEnabledKey = nameof(IsAgencySupportEnabledKey);
        public const string CaseyAgencyKey = nameof(CaseyAgencyKey);

        private readonly IPersistenceManager _options;

        public GatewayConfigurationHandler(IPersistenceManager options)
        {
            _options = options;
        }

        public ProfileConfiguration Profile { get; private set; }

        public GatewayConfiguration Gateway { get; private set; }

        /// <summary>
        /// Reads the configuration again from the options.
        /// </summary>
        public Task LoadAsync()
        {
            return Task.Run(() =>
            {
                var profile = new ProfileConfiguration();
                var gateway = new GatewayConfiguration();
                if (_options != null)
                {
                    profile.IsAgencySupportEnabled = _options.GetOrSet(IsAgencySupportEnabledKey, profile.IsAgencySupportEnabled);
                    gateway.CaseyAgency = _options.GetOrSet(CaseyAgencyKey, gateway.CaseyAgency);
                }
                Profile = profile;
                Gateway = gateway;
            });
        }
    }

    /// <summary>
    /// The user's profile settings.
    /// </summary>
    public class ProfileConfiguration
    {
        /// <summary>
        /// Whether records are checked against type approval agencies.
        /// </summary>
        public bool IsAgencySupportEnabled { get; set; }
    }

    /// <summary>
    /// The gateway's own settings.
    /// </summary>
    public class GatewayConfiguration
    {
        /// <summary>
        /// The agency (an <see cref="Agency"/> value) the meters' firmware is approved under.
        /// </summary>
        public int CaseyAgency { get; set; } = (int)Agency.Default;
    }
}
