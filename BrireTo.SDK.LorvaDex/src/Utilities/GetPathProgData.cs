/*
 * Builds, once per process, the application data path by joining a fixed folder name under the
 * MasterLibPath of a MetadataOnlyPathProvider.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using System.IO;
    using System.Runtime.CompilerServices;

    public static class GetPathProgData
    {
        private static IPathProvider s_instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GetPathProgData()
        {
            s_instance = new MetadataOnlyPathProvider();
            // Must be set before the next line, which joins it onto the library path.
            ConstDefFilesPath = "BrireTo";
            ConstDefAppPath = Path.Combine(s_instance.MasterLibPath, ConstDefFilesPath);
        }

        public static string ConstDefAppPath { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public static string ConstDefFilesPath { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
