/*
 * A family of attributes that mark members as observables, with a TwoWay flag on the base. The
 * subclasses add unit text, precision and a lower threshold, or a format string for dates or
 * durations, or they mark an array.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class KoObservableAttribute : Attribute
	{
		/// <summary>
		/// Every subclass here inherits this flag, so each kind of observable can also be marked
		/// two-way.
		/// </summary>
		public bool TwoWay;

		[ExcludeFromCodeCoverage]
		public KoObservableAttribute() { }
	}

	public class KoObservableWithUnitsAttribute : KoObservableAttribute
	{
		public string units;
		public int precision;
		public float greaterThan;

		[ExcludeFromCodeCoverage]
		public KoObservableWithUnitsAttribute() { }
	}

	public class KoObservableDateTimeAttribute : KoObservableAttribute
	{
		public string format;

		[ExcludeFromCodeCoverage]
		public KoObservableDateTimeAttribute() { }
	}

	public class KoObservableDurationAttribute : KoObservableAttribute
	{
		public string format;

		[ExcludeFromCodeCoverage]
		public KoObservableDurationAttribute() { }
	}

	public class KoObservableArrayAttribute : KoObservableAttribute
	{
		[ExcludeFromCodeCoverage]
		public KoObservableArrayAttribute() { }
	}
}
