using BrireTo.SDK.LorvaDex.Legacy;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class CalHistoryAccessor.
    /// </summary>
    public static class CalHistoryAccessor
    {
        /// <summary>
        /// The cal history
        /// </summary>
        public static CalibrationHistory CalHistory;

        /// <summary>
        /// Calculates the deviations.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void CalculateDeviations()
        {
        }
    }
}
