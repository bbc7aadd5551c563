using System;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Flag banks of the X19 tag-length-value time history format.
    /// </summary>
    public static class X19TLV
    {
        /// <summary>
        /// Which overall metrics a time history entry carries.
        /// </summary>
        [Flags]
        public enum OverallMetricsFlags : uint
        {
            None = 0,
            Laeq = 1u << 0,
            LasMax = 1u << 1,
        }

        /// <summary>
        /// Which min / peak / max values a time history entry shows; read through
        /// TimeHistoryExtendedFlags.Spm92Mask.
        /// </summary>
        [Flags]
        public enum ShowMinPeakMaxFlag : uint
        {
            None = 0,
            SplMinOrMax = 1u << 0,
        }

        /// <summary>
        /// Which data blocks a time history entry holds.
        /// </summary>
        [Flags]
        public enum TimeHistoryFlags : uint
        {
            None = 0,
            SplData = 1u << 0,
        }
    }

    /// <summary>
    /// Masks over the extended flag word at the start of a time history entry.
    /// </summary>
    public static class TimeHistoryExtendedFlags
    {
        /// <summary>
        /// The bits of the extended flag word that hold the X19TLV.ShowMinPeakMaxFlag bank (4 bits).
        /// </summary>
        public const uint Spm92Mask = 0x0000000Fu;
    }
}
