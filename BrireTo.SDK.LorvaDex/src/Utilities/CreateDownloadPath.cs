/*
 * Compiles two path-checking regexes once, when the class is first used, and exposes them as
 * shared read-only fields.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    public static class CreateDownloadPath
    {
        public static readonly Regex InvalidPathPattern;
        public static readonly Regex InvalidFileNamePattern;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CreateDownloadPath()
        {
            // Matches a backslash followed by a tilde or a dot, as at the start of a path segment
            // such as "\.cache".
            Regex regex = new Regex("\\\\([~.]|[~.]$)");
            InvalidPathPattern = regex;
            InvalidFileNamePattern = new Regex(@"(\uF03A)|(\u005C)");
        }
    }
}
