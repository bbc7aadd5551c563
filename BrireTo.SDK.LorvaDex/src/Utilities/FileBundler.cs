/*
 * Works out once, when the class is first used, the unmanaged size in bytes of the manifest block
 * struct as Marshal lays it out.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Runtime.CompilerServices;
    using Manifest = BrireTo.SDK.LorvaDex.Core.ManifestBlockSpartan_t;

    public static class FileBundler
    {
        private static readonly int SizeOfManifest;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FileBundler()
        {
            SizeOfManifest = System.Runtime.InteropServices.Marshal.SizeOf<Manifest>();
        }
    }
}
