using System;
using System.IO;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.ObviRa.Entities;
using BrireTo.SDK.TeldeVex;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.ObviRa.Repository
{
    /// <summary>
    /// The repositories of the local results database, each held once by the provider.
    /// </summary>
    public static class RepositoryProviderExtensions
    {
        /// <summary>
        /// Full path of the local results database, in the application's data folder.
        /// </summary>
        public static string ResultDatabasePath =>
            Path.Combine(GeneralUtilities.PersistenceFolder, AppConstants.ResultFileSummaryDatabase);

        public static ResultFileSummaryRepository FetchResultFileSummaryRepository(this IRepositoryProvider provider) =>
            provider.FetchRepository(() => new ResultFileSummaryRepository(ResultDatabasePath));

        public static IRepository<FileIndex> FetchResultFileIndexRepository(this IRepositoryProvider provider) =>
            provider.FetchRepository<IRepository<FileIndex>>(() => new Repository<FileIndex>(ResultDatabasePath));

        public static IRepository<ResultFileAutoDelete> FetchResultFileAutoDeleteRepository(this IRepositoryProvider provider) =>
            provider.FetchRepository<IRepository<ResultFileAutoDelete>>(() => new Repository<ResultFileAutoDelete>(ResultDatabasePath));
    }
}
