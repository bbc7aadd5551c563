using System;

namespace BrireTo.SDK.BraviRa.Utilities
{
    /// <summary>
    /// Floating-point comparisons.
    /// </summary>
    public static class FloatingPointCore
    {
        public static class FpCore
        {
            /// <summary>
            /// True when the two values have the same bits (so 0.0 and -0.0 differ, and a NaN
            /// equals the same NaN).
            /// </summary>
            public static bool BitwiseEquals(float a, float b)
            {
                return BitConverter.SingleToInt32Bits(a) == BitConverter.SingleToInt32Bits(b);
            }
        }
    }
}
