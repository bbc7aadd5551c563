/*
 * Parses a meter list given as text: the first line is a header of '|'-separated column names, and
 * the rest is JSON that is either an array of rows or an object holding that array under
 * MetersSection. Each row is checked, turned into a KnownMeterEntry, optionally passed through a
 * caller callback, and collected. Rows that cannot be used go to AddBadRow with a row number. The
 * collected entries then replace the store's items. All of this runs under _sync, so readers of
 * routeHeader and the items never see a half-done parse.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Core;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Parsing of a meter list given as text, for the known-meter reader.
    /// </summary>
    public partial class DataStore
    {
        private RouteHeader _routeHeader = new RouteHeader();

        /// <summary>
        /// Takes _sync so a reader gets a header that Parse has fully replaced.
        /// </summary>
        public RouteHeader routeHeader
        {
            get
            {
                lock (this._sync)
                {
                    return this._routeHeader;
                }
            }
        }

        public List<KnownMeterEntry> Parse(string text, Func<KnownMeterEntry, JObject, KnownMeterEntry> itemProcess, bool reportIssues)
        {
            List<KnownMeterEntry> items = new List<KnownMeterEntry>();
            lock (this._sync)
            {
                this.EnsureLoaded();
                this._badEntries.Clear();
                this._badRows.Clear();
                string body = text ?? string.Empty;
                // Text with no newline is all header. The body is then empty, no rows are read,
                // and the store's items become an empty list.
                int lineEnd = body.IndexOf('\n');
                string header = lineEnd < 0 ? body : body.Substring(0, lineEnd);
                body = lineEnd < 0 ? string.Empty : body.Substring(lineEnd + 1);
                // Empty entries are dropped before trimming, so "a| |b" still yields an empty
                // middle column ("a", "", "b").
                this._routeHeader = new RouteHeader
                {
                    cntFixedRoutes = 1,
                    Columns = header.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToArray()
                };
                // Row numbers count the header line: the first JSON row (i = 0) is reported as row
                // 1.
                int offset = this._routeHeader.cntFixedRoutes;
                JArray rows = null;
                if (!string.IsNullOrWhiteSpace(body))
                {
                    try
                    {
                        JToken root = JToken.Parse(body.Replace('|', '\n'));
                        // A JSON value that is neither an array nor an object holding one is
                        // reported once, at the first row number.
                        rows = root as JArray ?? (root as JObject)?[MetersSection] as JArray;
                        if (rows == null)
                        {
                            this.AddBadRow(offset, "The meter list is not a JSON list.", root);
                        }
                    }
                    catch (JsonException ex)
                    {
                        this.AddBadRow(offset, "The meter list is not valid JSON: " + ex.Message, new JValue(body));
                    }
                }
                for (int i = 0; rows != null && i < rows.Count; i++)
                {
                    JObject row = rows[i] as JObject;
                    if (row == null)
                    {
                        this.AddBadRow(offset + i, "The row is not an object.", rows[i]);
                        continue;
                    }
                    // An empty object is skipped without being reported.
                    if (!row.HasValues)
                    {
                        continue;
                    }
                    // Only absent keys fail here. A key that is present with a JSON null yields a
                    // null-typed token, not a null reference, so it passes.
                    string missing = this._requiredKeys.FirstOrDefault(key => row[key] == null);
                    if (missing != null)
                    {
                        this.AddBadRow(offset + i, $"The row has no \"{missing}\".", row);
                        continue;
                    }
                    try
                    {
                        // IssueMark is removed from a copy only; the callback still receives the
                        // original row with its mark.
                        JObject clean = (JObject)row.DeepClone();
                        clean.Remove(IssueMark);
                        KnownMeterEntry entry = clean.ToObject<KnownMeterEntry>(s_entrySerializer);
                        entry.UpdateParent();
                        // A callback that returns null drops the entry without reporting it.
                        entry = itemProcess == null ? entry : itemProcess(entry, row);
                        if (entry != null)
                        {
                            items.Add(entry);
                        }
                    }
                    catch (Exception ex) when (ex is JsonException || ex is ArgumentException || ex is FormatException || ex is OverflowException)
                    {
                        this.AddBadRow(offset + i, ex.Message, row);
                    }
                }
                // The parsed entries are the store's entries, so what is added to the store is
                // read, and written back, with them.
                this._items = items;
                // Other exception types leave Parse before this point, so the items are not
                // replaced even though the header and the bad-row lists already were.
                if (reportIssues)
                {
                    foreach (Tuple<int, string> bad in this._badEntries)
                    {
                        Trace.TraceWarning("{0}: row {1}: {2}", this.TextSourceDefinition, bad.Item1, bad.Item2);
                    }
                }
            }
            return items;
        }
    }
}
