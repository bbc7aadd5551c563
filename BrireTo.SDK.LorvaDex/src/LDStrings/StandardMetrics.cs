/*
 * Names the standard report metrics as static properties. Each getter returns its own identifier
 * through nameof, so a metric's display text and its key are the same string, and none of them
 * depends on the current culture.
 */
namespace LDStrings
{
    /// <summary>
    /// Names of the standard metrics in reports. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class StandardMetrics
    {
        public static string LAeq => nameof(LAeq);

        public static string LCeq => nameof(LCeq);

        public static string LZeq => nameof(LZeq);

        public static string LAFmax => nameof(LAFmax);

        public static string LAFmin => nameof(LAFmin);

        public static string LCF => nameof(LCF);

        public static string LCFmin => nameof(LCFmin);

        public static string LZF => nameof(LZF);

        public static string LZFmin => nameof(LZFmin);

        public static string LApk => nameof(LApk);

        /// <summary>
        /// The text keeps the identifier's exact casing, so LCPk gives "LCPk" while LZpk gives
        /// "LZpk". Ordinal string comparisons treat these casings as different.
        /// </summary>
        public static string LCPk => nameof(LCPk);

        public static string LZpk => nameof(LZpk);

        public static string LYN22 => nameof(LYN22);

        public static string LYN57 => nameof(LYN57);

        public static string LYN85 => nameof(LYN85);

        public static string PSPL => nameof(PSPL);

        public static string Dose => nameof(Dose);

        public static string DoseRate => nameof(DoseRate);

        public static string Twa => nameof(Twa);

        public static string SEF => nameof(SEF);
    }
}
