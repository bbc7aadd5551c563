/*
 * Prepares one compiled regex that matches either the spot just before a literal backslash-n pair
 * or four spaces in a row.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    public static class FindingFunctions
    {
        private static Regex _invalidJsonTokenPattern;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FindingFunctions()
        {
            Regex regex = new Regex(@"(?=(\\n))|[ ]{4}", RegexOptions.Compiled);
            _invalidJsonTokenPattern = regex;
        }
    }
}
