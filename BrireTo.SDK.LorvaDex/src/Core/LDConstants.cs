namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Time constants shared by the meter code.
    /// </summary>
    public static class LDConstants
    {
        public const int SecondsPerMinute = 60;
        public const int SecondsPerHour = 60 * SecondsPerMinute;
        public const int SecondsPer8Hours = 8 * SecondsPerHour;
        public const int SecondsPerDay = 24 * SecondsPerHour;
    }
}
