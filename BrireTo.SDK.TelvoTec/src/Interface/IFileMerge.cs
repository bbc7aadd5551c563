using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Merges two data files of one measurement into a third file.
    /// </summary>
    public interface IFileMerge
    {
        /// <summary>
        /// Merges in1 and in2 into mergeFile and returns the merged translation as JSON.
        /// </summary>
        Task<JObject> MergeFiles(string in1, string in2, string mergeFile);

        /// <summary>
        /// True with an empty reason when the two records can be merged, otherwise false with the
        /// reason.
        /// </summary>
        (bool, string) VerifyMergeCompatibility(ILDRecord record1, ILDRecord record2);
    }
}
