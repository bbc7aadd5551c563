using System;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// Features a meter reports it supports.
    /// </summary>
    [Flags]
    public enum SupportedFeaturesFlags
    {
        None = 0,

        /// <summary>
        /// The meter keeps a second (SIM) calendar next to its clock.
        /// </summary>
        SIMS_STRM = 1
    }
}
