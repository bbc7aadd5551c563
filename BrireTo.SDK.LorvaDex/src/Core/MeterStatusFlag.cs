namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Text for the meter status flag tag. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class MeterStatusFlag
    {
        public static string meterStatusFlag => nameof(meterStatusFlag);
    }
}
