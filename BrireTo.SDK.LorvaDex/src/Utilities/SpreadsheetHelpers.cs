namespace BrireTo.SDK.LorvaDex.Utilities {
    /// <summary>
    /// Digits must contain exactly ColumnBase letters, A to Z in order, for the letter at index n
    /// to mean digit n.
    /// </summary>
    public static class SpreadsheetHelpers {
        /// <summary>
        /// The number of letters in the alphabet
        /// </summary>
        private const int ColumnBase=26;
        /// <summary>
        /// Just an arbitrarily large number to make sure our loops end.
        /// </summary>
        private const int DigitMax=7;
        /// <summary>
        /// All the letters in the alphabet.
        /// </summary>
        private const string Digits="ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    }
}
