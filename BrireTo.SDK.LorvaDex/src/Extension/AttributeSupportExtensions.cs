/*
 * Reflection helpers that read attributes from properties and enum fields. They sort properties by
 * column number and list the enum values marked for name display, optionally narrowed to one meter
 * type.
 */
namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Legacy;

    public static class AttributeSupportExtensions {
        public static IOrderedEnumerable<PropertyInfo> QueryColumnOrder<T>(this IEnumerable<PropertyInfo> query)
            where T : Attribute {
            // The sort key is the Column of the property's T attribute, inherited ones included,
            // when that attribute is a ColumnOrderAttribute. Anything else, a missing attribute
            // included, sorts as 0, and orderby keeps ties in input order.
            return from prop in query
                   orderby prop.GetCustomAttribute<T>(true) is ColumnOrderAttribute attr
                               ? attr.Column
                               : 0
                   select prop;
        }

        public static IEnumerable<(EnumAlternateAttribute attr, T enumVal)> QueryEnumAlternate<T>(
            this Type enumType) where T : struct, Enum {
            if (!enumType.IsEnum) {
                throw new ArgumentException("Generic type T must be an enum type.", nameof(enumType));
            }

            // Only public static fields are read, so the enum's instance value field is skipped. A
            // field qualifies when it has an EnumAlternateAttribute whose DisplayStringType is
            // Name.
            return from field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                   let attr = field.GetCustomAttribute<EnumAlternateAttribute>()
                   let enumVal = field.GetRawConstantValue()
                   where attr?.DisplayStringType == DisplayStringType.Name &&
                         Enum.IsDefined(enumType, enumVal)
                   select (attr, (T)enumVal);
        }

        public static IEnumerable<T> QueryEnumAlternate<T>(this MeterType meterType, string version)
            where T : struct, Enum {
            // Narrows the name-display entries of T to those whose MeterTypes contain meterType
            // and yields just the enum values.
            return typeof(T).QueryEnumAlternate<T>()
                   .Where(attrTuple => attrTuple.attr.MeterTypes.Any(mt => mt == meterType))
                   .Select(attrTuple => attrTuple.enumVal);
        }
    }
}
