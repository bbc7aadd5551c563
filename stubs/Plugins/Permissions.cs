// Stand-in for the Plugin.Permissions phone plug-in (not served here). The phone keeps a status
// per permission; it is Unknown until the app asks, and a request is answered the way the
// person at the phone answers it (Answer, granted unless set otherwise).
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Location,
        Storage,
        Microphone
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }
}

namespace Plugin.Permissions
{
    public class PhonePermissions
    {
        private readonly Dictionary<Permission, PermissionStatus> _status = new Dictionary<Permission, PermissionStatus>();

        /// <summary>
        /// How the person answers the next requests.
        /// </summary>
        public PermissionStatus Answer { get; set; } = PermissionStatus.Granted;

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(_status.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                _status[permission] = Answer;
                results[permission] = Answer;
            }
            return Task.FromResult(results);
        }
    }

    public static class CrossPermissions
    {
        public static PhonePermissions Current { get; } = new PhonePermissions();
    }
}
