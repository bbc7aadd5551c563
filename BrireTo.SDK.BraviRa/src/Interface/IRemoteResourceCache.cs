using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.BraviRa.Interface
{
    /// <summary>
    /// Keeps the resource package that matches a meter's firmware version.
    /// </summary>
    public interface IRemoteResourceCache
    {
        string LocalVersion { set; }
        string ResourceRoot { set; }
        string ResourcePath { set; }

        /// <summary>
        /// The unpack in progress, or the last one.
        /// </summary>
        Task<string> UnpackingLegacy { get; }

        void SetRemoteVersion(string hostName, MeterType type);

        void SetRemoteVersion(string hostName, MeterType type, string version);

        /// <summary>
        /// Forgets the versions known so far, so the next call fetches the package again.
        /// </summary>
        void Invalidate();
    }
}
