using System;
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Parsing of a meter list given as text.
    /// </summary>
    public partial interface IDataStore
    {
        /// <summary>
        /// What the last <see cref="Parse"/> found before the rows.
        /// </summary>
        RouteHeader routeHeader { get; }

        /// <summary>
        /// Reads the entries of <paramref name="text"/>: a header line naming the columns, then
        /// the meter list (a JSON list whose line breaks were written as "|"). Each entry is
        /// passed to <paramref name="itemProcess"/> with its row, which returns the entry to keep
        /// or null to drop it. The rows that fail become the store's bad entries (their index
        /// counts the header line); with <paramref name="reportIssues"/> each is traced as well.
        /// The store's own entries are not changed.
        /// </summary>
        List<KnownMeterEntry> Parse(string text, Func<KnownMeterEntry, JObject, KnownMeterEntry> itemProcess, bool reportIssues);
    }
}
