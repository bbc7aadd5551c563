/*
 * Declares the custom attributes that tag methods, properties, fields and enums with display
 * strings, column order, metric ids, band sizes, data types and time-history details. It also
 * declares a precondition exception with a check that exists only in DEBUG builds. Every
 * constructor and method here is marked MethodImplOptions.NoInlining, so the JIT keeps each one as
 * its own call frame. The attributes keep their data in public fields, and attribute data can only
 * be read back through reflection. Several usages set AllowMultiple = true. The rest fall back to
 * the default of one instance per member.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// AllowMultiple = true lets one member carry several of these, each with its own Name and Type
    /// pair.
    /// </summary>
    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class DisplayStringAttribute : Attribute
    {
        /// <summary>
        /// Name and Type are public, writable fields, so a usage can also set them as named
        /// arguments, for example [DisplayString(Type = ...)].
        /// </summary>
        public string Name;
        public DisplayStringType Type;
        /// <summary>
        /// Both parameters are optional, so a bare [DisplayString] compiles and the type argument
        /// defaults to DisplayStringType.DisplayString.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public DisplayStringAttribute (String name = "", DisplayStringType type = DisplayStringType.DisplayString)
        {

        }
    }

    /// <summary>
    /// Without AllowMultiple, the compiler rejects a second IncludeInLinearGraph on the same
    /// member.
    /// </summary>
    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum)]
    public class IncludeInLinearGraph : Attribute
    {
        public bool Include;
        /// <summary>
        /// The parameter defaults to true, so a bare [IncludeInLinearGraph] passes true.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public IncludeInLinearGraph (bool include = true)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum)]
    public class EditBandAdjustableAttribute : Attribute
    {
        public bool Adjustable;
        /// <summary>
        /// As with IncludeInLinearGraph, a bare usage passes true, and only one instance is allowed
        /// per member.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public EditBandAdjustableAttribute (bool adjustable = true)
        {

        }
    }

    /// <summary>
    /// Derives directly from Exception, so a catch (Exception) block also catches it.
    /// </summary>
    public class PreconditionException : Exception
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public PreconditionException (String message) 
        {
            
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), the compiler removes every call to ThrowIfFalse,
        /// including evaluation of its arguments, in any caller built without the DEBUG symbol.
        /// Side effects inside the arguments therefore happen only in DEBUG builds. The attribute
        /// also requires the void return type.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        [Conditional ("DEBUG")]
        public static void ThrowIfFalse (bool valid, String msg)
        {
        }
    }

    /// <summary>
    /// With AllowMultiple, a member can list several column positions, each paired with a
    /// FileVersion. The version argument defaults to 0.
    /// </summary>
    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class ColumnOrderAttribute : Attribute
    {
        /// <summary>
        /// These fields are readonly, so a usage cannot set them as named arguments; the only way
        /// in is the constructor's positional parameters.
        /// </summary>
        public readonly uint Column;
        public readonly uint FileVersion;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public ColumnOrderAttribute (uint column, uint version = 0)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class MetricIdAttribute : Attribute
    {
        /// <summary>
        /// The field shares its name with its type MetricId; C# resolves each use by context, so
        /// both the field and the enum's members stay reachable.
        /// </summary>
        public readonly MetricId MetricId;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public MetricIdAttribute (MetricId metricId)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class ObaSizeAttribute : Attribute
    {
        /// <summary>
        /// Like the other readonly attribute fields, ObaSize can only come through the constructor
        /// argument.
        /// </summary>
        public readonly uint ObaSize;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public ObaSizeAttribute (uint obaSize)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class DataTypeAttribute : Attribute
    {
        /// <summary>
        /// Attribute arguments of type Type must be compile-time constants, so a usage passes
        /// typeof(SomeType).
        /// </summary>
        public readonly Type DataType;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public DataTypeAttribute (Type dataType)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum)]
    public class TimeHistoryFlagsBank : Attribute
    {
        /// <summary>
        /// Bank is a public writable field, and the constructor parameter defaults to 1, so a bare
        /// [TimeHistoryFlagsBank] passes bank 1.
        /// </summary>
        public uint Bank;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public TimeHistoryFlagsBank (uint bank = 1)
        {

        }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum)]
    public class TimeHistDataItem : Attribute
    {
        /// <summary>
        /// propertyName has no default, so every usage must supply it as a positional argument.
        /// </summary>
        public string PropertyName;
        [MethodImpl (MethodImplOptions.NoInlining)]
        public TimeHistDataItem (string propertyName)
        {

        }
    }

    /// <summary>
    /// With no AttributeUsage, the defaults apply: any target is allowed, only one instance per
    /// member, and the attribute is inherited by derived members.
    /// </summary>
    public class MeterCategoryAttribute : Attribute
    {
		public readonly MeterCategory Category;
		[MethodImpl (MethodImplOptions.NoInlining)]
        public MeterCategoryAttribute (MeterCategory category)
        {

        }
    }

    /// <summary>
    /// Limited to methods. Inherited = false means an override does not report it through an
    /// inherited attribute lookup, and AllowMultiple lets one method carry it more than once.
    /// </summary>
    [AttributeUsage (AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
    public sealed class UsedByJSAttribute : Attribute
    {
        [MethodImpl (MethodImplOptions.NoInlining)]
        public UsedByJSAttribute ()
        {

        }
    }
}
