namespace LDStrings
{
    /// <summary>
    /// Keys of the values written for a metric's extremes. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class StringResources
    {
        public static string Level => nameof(Level);

        public static string TimeOfOccurrence => nameof(TimeOfOccurrence);
    }
}
