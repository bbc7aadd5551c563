using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrireTo.SDK.MimeMex.Properties;

namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// Small helpers of the view models: text checks, texts by key, debug output, tasks.
    /// </summary>
    public static class Helpers
    {
        public static bool NullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        public static bool NotNullOrEmpty(this string text) => !string.IsNullOrEmpty(text);

        /// <summary>
        /// Reverses the list in place; returns it.
        /// </summary>
        public static List<T> ReverseList<T>(this List<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            list.Reverse();
            return list;
        }

        /// <summary>
        /// The name of the enum member, as commands name it.
        /// </summary>
        public static string NameOf(this Enum value) => value?.ToString();

        /// <summary>
        /// Writes the text to the debug output; returns it.
        /// </summary>
        public static string Dump(this string text)
        {
            Debug.WriteLine(text);
            return text;
        }

        /// <summary>
        /// Awaits the task and goes on in the context the await started in.
        /// </summary>
        public static ConfiguredTaskAwaitable WithoutChangingContext(this Task task) =>
            (task ?? Task.CompletedTask).ConfigureAwait(true);

        /// <summary>
        /// The text of <paramref name="key"/> in the current language; the key itself when there is
        /// none.
        /// </summary>
        public static string LocalizedString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }

            return Resources.ResourceManager.GetString(key) ?? key;
        }
    }
}
