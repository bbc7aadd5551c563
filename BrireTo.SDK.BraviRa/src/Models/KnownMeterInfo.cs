using System;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.BraviRa.Models
{
    /// <summary>
    /// What the known-meter manager records about a meter besides its entry: when it was last
    /// detected.
    /// </summary>
    public class KnownMeterInfo : IHasId
    {
        public int Id { get; set; }

        /// <summary>
        /// Local time the meter was last detected; null when never.
        /// </summary>
        public DateTime? LastDetected { get; set; }
    }
}
