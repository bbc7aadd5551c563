using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using NeoSmart.AsyncLock;

namespace BrireTo.SDK.TeldeVex.Interface
{
    public interface IRepositoryProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<IRepository<T>> GetRepository<T>(string path) where T : IEntity, new();

        /// <summary>
        /// Held by callers that write rows of several repositories which belong together.
        /// </summary>
        AsyncLock RepositoryLock { get; }

        /// <summary>
        /// The repository of this type that the provider holds, made with <paramref name="create"/>
        /// on the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        TRepository FetchRepository<TRepository>(Func<TRepository> create) where TRepository : class;
    }
}
