/*
 * Builds, once when the class is first used, a map from Windows time zone IDs to IANA zone IDs. It
 * starts from NodaTime's Windows mapping plus a few added pairs. A pair is kept only if its IANA
 * zone's current standard offset matches this system's base offset for the Windows zone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using BrireTo.SDK.LorvaDex.Core;
using NodaTime;
using NodaTime.TimeZones;
using Newtonsoft.Json.Linq;
using BrireTo.SDK.ObviRa;

namespace BrireTo.SDK.VelveDor.Utilities
{
    public static class TimeZoneUtil
    {
        private static IDictionary<string, string> _windowsToAltIanaMap;

        /// <summary>
        /// Write-only: the map can be replaced, but it has no public getter.
        /// </summary>
        public static IDictionary<string, string> WindowsToAltIanaMap
        {
            set { _windowsToAltIanaMap = value; }
        }

        static TimeZoneUtil()
        {
            // These come after the built-in pairs, so for a key found in both, this value wins
            // when it passes the check.
            var newZones = new Dictionary<string, string>
            {
                {"SA Pacific Standard Time", "America/Bogota"},
                {"Central America Standard Time", "America/Belize"},
                {"Eastern Standard Time", "America/Fort_Wayne"},
                {"Mid-Atlantic Standard Time", "GMT"},
                {"Mountain Standard Time", "America/Denver"},
                {"Pacific Standard Time", "America/Los_Angeles"},
                {"US Mountain Standard Time", "America/Phoenix"},
            };

            WindowsToAltIanaMap = TzdbDateTimeZoneSource.Default.WindowsMapping.PrimaryMapping
                    .Concat(newZones)
                    .Where(kv =>
                    {
                        // The value is split on whitespace into candidate IDs and narrowed by
                        // IntersectKeys against the canonical ID map; only the first candidate is
                        // compared.
                        var possibleZones = TzdbDateTimeZoneSource.Default.CanonicalIdMap.IntersectKeys(kv.Value.Split());
                        try
                        {
                            // Both sides are standard offsets, so daylight saving time does not
                            // cause a mismatch.
                            return possibleZones.Any() && DateTimeZoneProviders.Tzdb[possibleZones.First()].GetZoneInterval(SystemClock.Instance.GetCurrentInstant()).StandardOffset.ToTimeSpan() == TimeZoneInfo.FindSystemTimeZoneById(kv.Key).BaseUtcOffset;
                        }
                        catch (TimeZoneNotFoundException)
                        {
                            // A Windows ID unknown to this system drops the pair.
                            return false;
                        }
                    })
                    .GroupBy(kv => kv.Key)
                    .ToDictionary(group => group.Key, group => group.Last().Value);
        }
    }
}
