using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.TeldeVex
{
    public class RepositoryProvider : IRepositoryProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RepositoryProvider(){}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<IRepository<T>> GetRepository<T>(string path) where T : IEntity, new()
        {
            var cr = new Repository<T>(path);
            await cr.Initialized;
            return cr;
        }
    }
}
