using System.Threading.Tasks;

using Newtonsoft.Json.Linq;

using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.TelvoTec.Interface;

namespace BrireTo.SDK.TelvoTec.Base
{
    /// <summary>
    /// This is the base class providing core functionality for file merges
    /// </summary>
    public abstract class FileMergeBase : IFileMerge
    {
        // this is the size of the file header, audio downloaded files have different header sizes
        // even though the header size can be obtained from the header itself, this is left as a
        // static that can be set at runtime in the future in case the file header changes.
        public static int SpartanFileHeaderSize { set; protected get; } = 25;
        /// <summary>
        /// Block header and footer sizes in bytes, settable at runtime like SpartanFileHeaderSize.
        /// Being static, a change affects every merge in the process.
        /// </summary>
        public static int SpartanBlockHeaderSize { set; protected get; } = 20;
        public static int SpartanBlockFooterSize { set; protected get; } = 21;

        public abstract Task<JObject> MergeFiles(string in1, string in2, string mergeFile);

        /// <summary>
        /// Returns true with an empty reason when the two records can be merged, otherwise false
        /// with a message that is put into the thrown exception.
        /// </summary>
        public abstract (bool, string) VerifyMergeCompatibility(ILDRecord record1, ILDRecord record2);
    }
}
