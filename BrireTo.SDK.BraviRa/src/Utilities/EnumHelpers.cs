using System;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Reading enumeration values from text kept in lists and configurations.
    /// </summary>
    public static class EnumHelpers
    {
        /// <summary>
        /// The member of <typeparamref name="T"/> that <paramref name="text"/> names (any case) or
        /// numbers; the default member when it names none.
        /// </summary>
        public static T CoerceToEnum<T>(string text) where T : struct, Enum
        {
            if (!string.IsNullOrWhiteSpace(text) && Enum.TryParse(text.Trim(), true, out T value) && Enum.IsDefined(typeof(T), value))
            {
                return value;
            }
            return default(T);
        }
    }
}
