/*
 * Tests the known-meter list at three levels: the raw JSON data store, the manager that reads and
 * writes it through the options file, and the id derived from a serial number. Each test gets its
 * own temporary folder, made in the constructor and removed with its contents in Dispose. The
 * first test feeds the store text directly. The second reads the list, adds an entry and writes it
 * back, then builds fresh providers over the same folder to read it again.
 */
using System;
using System.IO;
using System.Linq;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariTec.Tests
{
    /// <summary>
    /// The known-meter list that the device panel reads at start, as its data store keeps it.
    /// </summary>
    public class MeterListTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's files apart, since xUnit builds a new instance
        /// of the class for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-meters-" + Guid.NewGuid().ToString("N"));

        public MeterListTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public void ReadsTheEntriesSetsAsideBadRowsDropsDuplicatesAndWritesTheRestBack()
        {
            var path = Path.Combine(_folder, "meters.json");
            // Five rows: index 0 and 4 are complete; index 1 has no "sn"; index 2 is a bare
            // string, not an object; index 3 repeats the serial number of index 0 at another
            // address.
            File.WriteAllText(path, @"[
                { ""sn"": ""0001234"", ""ip"": ""127.0.0.1"", ""port"": 18001 },
                { ""ip"": ""127.0.0.2"", ""port"": 18001 },
                ""not a meter"",
                { ""sn"": ""0001234"", ""ip"": ""127.0.0.3"", ""port"": 18002 },
                { ""sn"": ""0005678"", ""ip"": ""127.0.0.4"", ""port"": 18003 }
            ]");

            var store = new DataStore(path);
            // The "sn" rule is set before the text is handed over, and the counts are read right
            // after the assignment.
            store.ensureParsingContainsAllKeys(new[] { "sn" });
            store.AsyncDataSource = File.ReadAllText(path);

            // Rows 0, 3 and 4 are kept as items; BadEntries pairs each set-aside row with its
            // position, here 1 (no "sn") and 2 (not an object).
            Assert.Equal(3, store.Items.Count);
            Assert.Equal(new[] { 1, 2 }, store.BadEntries.Select(b => b.Item1).OrderBy(i => i));

            store.Redundancy(useRemovalOnIssue: true);
            Assert.Equal(new[] { "0001234", "0005678" }, store.Items.Select(i => i.SerialNumber));
            Assert.Equal("127.0.0.1", store.Items[0].IpAddress);

            // Leaving bad rows out means only the two remaining items are written.
            var written = JArray.Parse(store.AsJson(includeBadRows: false));
            Assert.Equal(new[] { "0001234", "0005678" }, written.Select(r => (string)r["sn"]));
        }

        [Fact]
        public void TheKnownMetersSetAsideRowsWithoutAnAddressKeepRowsWithoutASerialNumberAndWriteBackWhatIsAdded()
        {
            // Options and data store files land in this test's folder, which Dispose removes.
            GeneralUtilities.PersistenceFolder = _folder;
            var environment = new LdEnvironment(null, null);
            var provider = new DataStoreProvider(new MetadataOnlyPathProvider(), environment);
            using (var options = new OptionsFileManager(provider, environment))
            {
                // Row 1 has an address but no serial number, row 2 a serial number but no address,
                // and row 3 has both.
                options.SetValue(@"[ { ""ip"": ""127.0.0.1"", ""port"": 18001, ""Nickname"": ""Field"" },
                                     { ""sn"": ""0001234"" },
                                     { ""ip"": ""127.0.0.2"", ""port"": 18002, ""sn"": ""0005678"" } ]", OptionKey.MeterEntries);
                using (var read = new KnownMeterManager(options, provider, new DrariTec.Utilities.NullLogProvider()))
                {
                    // The row with only a serial number is set aside. The first row shows its
                    // nickname, and the third, having none, shows its serial number.
                    Assert.Equal(new[] { "Field", "0005678" }, read.Select(e => e.Label));
                    // The flag records that at least one row was set aside on this read.
                    Assert.Equal("False", options.GetValue(OptionKey.MeterEntriesParseSuccess));

                    read.Add(new KnownMeterEntry { Id = 3, IpAddress = "127.0.0.3", Port = 18003, Nickname = "Added" });
                    Assert.Equal("Added", read.Items.Last().Label);
                    // force writes the items now, before the managers are disposed.
                    read.SerializeItems(force: true);
                }
            }

            // New providers over the same folder read what was written. Every row then parses, so
            // the flag turns "True", and the set-aside row is not among them.
            provider = new DataStoreProvider(new MetadataOnlyPathProvider(), environment);
            using (var options = new OptionsFileManager(provider, environment))
            using (var again = new KnownMeterManager(options, provider, new DrariTec.Utilities.NullLogProvider()))
            {
                Assert.Equal(new[] { "Field", "0005678", "Added" }, again.Select(e => e.Label));
                Assert.Equal("True", options.GetValue(OptionKey.MeterEntriesParseSuccess));
            }
        }

        [Fact]
        public void SerialNumbersStandForMetersAsNegativeIds()
        {
            // Worked values: the digits of "LXT0001234" give -1234, an id built back from -1234
            // equals one built from "0001234", and a string with no digits gives 0.
            var id = new MeterUniqueId("LXT0001234").ToInt();
            Assert.Equal(-1234, id);
            Assert.True(new MeterUniqueId(id) == new MeterUniqueId("0001234"));
            Assert.Equal(0, new MeterUniqueId("no digits").ToInt());
            // Comparing with null gives false rather than throwing.
            Assert.False(new MeterUniqueId("1") == null);
        }
    }
}
