namespace BrireTo.SDK.LorvaDex.Core
{
    public static class TimeHistoryFlagsExtensions
    {
        /// <summary>
        /// True when every bit of flag is set in flags.
        /// </summary>
        public static bool HasTimeHistoryFlag(this TimeHistoryFlags flags, TimeHistoryFlags flag)
        {
            return flags.HasFlag(flag);
        }
    }
}
