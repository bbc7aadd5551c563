namespace LDStrings
{
    /// <summary>
    /// Date and time format texts of reports. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class TimeStrings
    {
        public static string STRING_20004 => nameof(STRING_20004);

        public static string STRING_20005 => nameof(STRING_20005);
    }
}
