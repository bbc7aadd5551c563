using System;
using System.Collections.Generic;
using System.Linq;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// One command for a meter: the name of the meter function and its arguments. <see cref="Query"/>
    /// is the request path a connection sends for it.
    /// </summary>
    public class Command
    {
        public Command(string name, IDictionary<string, object> arguments = null)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("A command needs a name.", nameof(name));

            Name = name;
            Arguments = arguments != null
                ? new Dictionary<string, object>(arguments)
                : new Dictionary<string, object>();
        }

        public string Name { get; }

        public IReadOnlyDictionary<string, object> Arguments { get; }

        /// <summary>
        /// The request path: the name, then the arguments as an escaped query string.
        /// </summary>
        public string Query
        {
            get
            {
                if (Arguments.Count == 0)
                    return Name;

                var args = Arguments.Select(a =>
                    Uri.EscapeDataString(a.Key) + "=" + Uri.EscapeDataString(Convert.ToString(a.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty));
                return Name + "?" + string.Join("&", args);
            }
        }

        /// <summary>
        /// The meter's B91 command: clears the stored results area when a delete left it in error.
        /// </summary>
        public static Command B91() => new Command("B91");

        public override string ToString() => Query;
    }
}
