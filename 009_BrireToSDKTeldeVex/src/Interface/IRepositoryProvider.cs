using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.TeldeVex.Interface
{
    public interface IRepositoryProvider
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<IRepository<T>> GetRepository<T>(string path) where T : IEntity, new();
    }
}
