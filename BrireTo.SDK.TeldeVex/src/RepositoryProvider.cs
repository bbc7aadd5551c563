/*
 * Hands out repositories in two ways. GetRepository builds a new Repository for the given path on
 * every call and returns it only once its table set-up has finished. FetchRepository keeps one
 * instance per requested type, made by the caller's factory on the first request. RepositoryLock
 * is one lock object shared by everyone who uses this provider.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using NeoSmart.AsyncLock;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.TeldeVex
{
    public class RepositoryProvider : IRepositoryProvider
    {
        /// <summary>
        /// Keyed by the requested type, so for a type already cached a later factory is never
        /// called and the first instance is returned.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Lazy<object>> _repositories = new ConcurrentDictionary<Type, Lazy<object>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepositoryProvider(){}

        public AsyncLock RepositoryLock { get; } = new AsyncLock();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<IRepository<T>> GetRepository<T>(string path) where T : IEntity, new()
        {
            var repository = new Repository<T>(path);
            // Awaiting here makes InitAsync failures, such as a blank path or an Id of the wrong
            // type, surface from this call instead of on first use.
            await repository.Initialized;
            return repository;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TRepository FetchRepository<TRepository>(Func<TRepository> create) where TRepository : class
        {
            if (create == null)
                throw new ArgumentNullException(nameof(create));

            // Lazy makes the factory run once even when two callers ask at the same time.
            var entry = _repositories.GetOrAdd(typeof(TRepository), _ => new Lazy<object>(() => create()));
            return (TRepository)entry.Value;
        }
    }
}
