namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Text for the meter status string tag. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class MeterStatusString
    {
        public static string meterStatusString => nameof(meterStatusString);
    }
}
