// Stand-in for the Plugin.Geolocator phone plug-in (not served here). This machine has no
// location sensor: the position is the one set on the locator (the phone's last known fix),
// and asking for it without one fails as a phone without a fix does.
using System;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
        public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.Now;
    }
}

namespace Plugin.Geolocator
{
    using Plugin.Geolocator.Abstractions;

    public class PhoneLocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        /// <summary>
        /// The last known fix; null until the phone has one.
        /// </summary>
        public Position LastKnown { get; set; }

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null)
        {
            return LastKnown != null
                ? Task.FromResult(LastKnown)
                : Task.FromException<Position>(new TimeoutException("No location fix."));
        }
    }

    public static class CrossGeolocator
    {
        public static PhoneLocator Current { get; } = new PhoneLocator();
    }
}
