using System;

namespace BrireTo.SDK.TelvoTec.Helper
{
    /// <summary>
    /// Joins the two halves a spectrum is stored in.
    /// </summary>
    public static class XorHelper
    {
        /// <summary>
        /// XORs the bits of the first half into the second, band by band, leaving the joined
        /// levels in second, and returns a copy of them.
        /// </summary>
        public static float[] XorSpectra(float[] first, ref float[] second)
        {
            if (first == null)
            {
                throw new ArgumentNullException(nameof(first));
            }

            if (second == null)
            {
                throw new ArgumentNullException(nameof(second));
            }

            var count = Math.Min(first.Length, second.Length);
            for (var i = 0; i < count; i++)
            {
                var bits = BitConverter.SingleToInt32Bits(first[i]) ^ BitConverter.SingleToInt32Bits(second[i]);
                second[i] = BitConverter.Int32BitsToSingle(bits);
            }

            var levels = new float[count];
            Array.Copy(second, levels, count);
            return levels;
        }
    }
}
