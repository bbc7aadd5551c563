namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.IO;

    public static class TextExtensions {
        /// <summary>
        /// Whether <paramref name="text"/> holds <paramref name="value"/>, ignoring case; false for
        /// null text.
        /// </summary>
        public static bool ContainsIgnoreCase(this string text, string value) {
            return text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The first <paramref name="length"/> characters of <paramref name="text"/>; the whole text
        /// when it is shorter, empty for a length below one.
        /// </summary>
        public static string NarrowTo(this string text, int length) {
            if (text == null) {
                return null;
            }
            if (length <= 0) {
                return string.Empty;
            }
            return text.Length <= length ? text : text.Substring(0, length);
        }

        /// <summary>
        /// Creates the folder when it does not exist; returns it.
        /// </summary>
        public static DirectoryInfo EnsureDirectory(this DirectoryInfo directory) {
            if (directory == null) {
                throw new ArgumentNullException(nameof(directory));
            }
            if (!directory.Exists) {
                directory.Create();
                directory.Refresh();
            }
            return directory;
        }
    }
}
