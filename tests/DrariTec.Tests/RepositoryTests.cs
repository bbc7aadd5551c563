/*
 * Tests the SQLite-backed repository that the provider returns. One test runs insert, filtered
 * get, update, ordered get, raw SQL and delete on a file, then opens a second repository on the
 * same file. The other test checks that a blank path and an entity with a string key are refused.
 * xUnit makes a new class instance for each test, so each test gets its own temporary folder, made
 * in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SQLite;
using BrireTo.SDK.TeldeVex;
using BrireTo.SDK.TeldeVex.Interface;
using Xunit;

namespace DrariTec.Tests
{
    public class Reading : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public double Leq { get; set; }
        public string IdStr => Id.ToString();
    }

    public class NamedKey : IEntity
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string IdStr => Id;
    }

    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format keeps the folders of separate runs apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "draritec-" + Guid.NewGuid().ToString("N"));

        public RepositoryTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        [Fact]
        public async Task SavesReadsUpdatesAndDeletesRows()
        {
            var path = Path.Combine(_folder, "results.db");
            IRepository<Reading> repo = await new RepositoryProvider().GetRepository<Reading>(path);

            Assert.Equal(1, await repo.Insert(new Reading { Name = "first", Leq = 71.5 }));
            Assert.Equal(1, await repo.Insert(new Reading { Name = "second", Leq = 80.25 }));

            // Only the 80.25 row passes the filter, so the single row returned is "second".
            var loud = await repo.Get(r => r.Leq > 75);
            Assert.Equal("second", loud.Name);

            loud.Name = "renamed";
            Assert.Equal(1, await repo.Update(loud));
            Assert.Equal("renamed", (await repo.Get(loud.Id)).Name);

            // A null filter with Leq as the order key returns every row, with 71.5 before 80.25.
            var ordered = await repo.Get(null, r => r.Leq);
            Assert.Equal(new[] { "first", "renamed" }, ordered.ConvertAll(r => r.Name));

            var found = await repo.QueryAsync("select * from Reading where Name = ?", "first");
            Assert.Single(found);

            // Deleting the full list reports two rows and leaves the table empty.
            Assert.Equal(2, await repo.Delete(await repo.Get()));
            Assert.Empty(await repo.Get());

            // a second repository over the same file sees the table that the first one made
            var again = await new RepositoryProvider().GetRepository<Reading>(path);
            Assert.Equal(1, await again.Insert(new Reading { Name = "kept" }));
            // The row inserted through the second repository shows up through the first, so both
            // read the same file.
            Assert.Single(await repo.Get());
        }

        [Fact]
        public async Task RefusesABlankPathAndAKeyThatIsNeitherIntNorGuid()
        {
            await Assert.ThrowsAsync<ArgumentException>(() => new RepositoryProvider().GetRepository<Reading>(" "));
            // NamedKey's string key is the case under test, and the message must name the type
            // String.
            var e = await Assert.ThrowsAsync<Exception>(() => new RepositoryProvider().GetRepository<NamedKey>(Path.Combine(_folder, "k.db")));
            Assert.Contains("String", e.Message);
        }
    }
}
