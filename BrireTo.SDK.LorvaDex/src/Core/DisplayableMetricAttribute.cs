using System;
using System.Linq;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Marks a record property as a metric that can be shown to the user. Without a mode list the
    /// metric applies to every operating mode; with one it applies only to the modes named.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class DisplayableMetricAttribute : Attribute
    {
        private static readonly OperatingMode[] s_allModes = new OperatingMode[0];

        public DisplayableMetricAttribute()
        {
            OperatingModes = s_allModes;
        }

        public DisplayableMetricAttribute(OperatingMode[] operatingModes)
        {
            OperatingModes = operatingModes ?? s_allModes;
        }

        /// <summary>
        /// The modes the metric is restricted to; empty means no restriction.
        /// </summary>
        public OperatingMode[] OperatingModes { get; }

        /// <summary>
        /// True when the metric is displayable in the given operating mode.
        /// </summary>
        public bool AppliesTo(OperatingMode mode)
        {
            return OperatingModes.Length == 0 || OperatingModes.Contains(mode);
        }
    }
}
