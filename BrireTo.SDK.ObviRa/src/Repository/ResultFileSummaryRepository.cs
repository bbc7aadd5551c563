using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrireTo.SDK.ObviRa.Entities;
using BrireTo.SDK.TeldeVex;

namespace BrireTo.SDK.ObviRa.Repository
{
    /// <summary>
    /// The table of result file summaries, with the searches the file manager runs on it.
    /// </summary>
    public class ResultFileSummaryRepository : Repository<FileSummary>
    {
        public ResultFileSummaryRepository(string dbPath)
            : base(dbPath)
        {
        }

        /// <summary>
        /// Summaries of the given model, serial number and project whose name, location, user, job
        /// or notes hold <paramref name="searchString"/>. An empty argument matches everything.
        /// </summary>
        public async Task<List<FileSummary>> FileSearch(string model, string serialNumber, string searchString, string project)
        {
            var query = AsQueryable();

            if (!string.IsNullOrEmpty(model))
                query = query.Where(fs => fs.Model == model);
            if (!string.IsNullOrEmpty(serialNumber))
                query = query.Where(fs => fs.SerialNumber == serialNumber);
            if (!string.IsNullOrEmpty(project))
                query = query.Where(fs => fs.Project == project);
            if (!string.IsNullOrEmpty(searchString))
                query = query.Where(fs => fs.Name.Contains(searchString)
                                          || fs.Location.Contains(searchString)
                                          || fs.User.Contains(searchString)
                                          || fs.JobDescription.Contains(searchString)
                                          || fs.Notes.Contains(searchString));

            return await query.ToListAsync();
        }

        /// <summary>
        /// Marks the summary of the file as found or not found. Returns the number of rows changed.
        /// </summary>
        public async Task<int> SetFileExistsStatus(FileInfo file, bool exists)
        {
            var id = FileSummary.IdFor(file.FullName);
            var row = await GetFirstOrNullWhere(fs => fs.Id == id);
            if (row == null || row.FileExists == exists)
                return 0;

            row.FileExists = exists;
            return await UpdateAsync(row);
        }
    }
}
