using System;
using System.Collections.Generic;
using System.Reflection;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Reflection helpers over the meter's flag enums.
    /// </summary>
    public static class MeterConstants
    {
        /// <summary>
        /// The fields of an enum type that name its members (the public static literal fields), in
        /// declaration order. Read a member's value with GetRawConstantValue.
        /// </summary>
        public static IEnumerable<FieldInfo> GetFlags(Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException(nameof(enumType));
            }
            if (!enumType.IsEnum)
            {
                throw new ArgumentException($"{enumType.Name} is not an enum type.", nameof(enumType));
            }
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
        }
    }
}
