using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Interface
{
    /// <summary>
    /// Makes the meter model that fits the meter on a connection.
    /// </summary>
    public interface IModelFactory
    {
        Task<IMeterModel> GetMeterModelAsync(ILDConnection conn);
    }
}
