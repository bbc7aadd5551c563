/*
 * A string-keyed dictionary of argument objects. Its new set-only indexer hides the base indexer,
 * and the copy constructor fills it from another dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class LDArgs : Dictionary<string, object>
	{
		[ExcludeFromCodeCoverage]
		public LDArgs() { }

		[ExcludeFromCodeCoverage]
		public LDArgs(IDictionary<string, object> dictionary) : base(dictionary) { }

		/// <summary>
		/// Because the indexer is declared with new, a call made through a plain Dictionary or
		/// IDictionary reference uses the base indexer instead of this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new object this[string key] { set { } }

		[ExcludeFromCodeCoverage]
		protected virtual void SerializeProperty(string key, ref IDictionary<string, object> args) {}
	}
}
