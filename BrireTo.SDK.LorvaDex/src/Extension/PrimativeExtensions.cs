namespace BrireTo.SDK.LorvaDex.Extensions {
    using System.Collections.Generic;

    /// <summary>
    /// Small helpers for basic framework types.
    /// </summary>
    public static class PrimativeExtensions {
        /// <summary>
        /// This Method implements the deconstructable pattern for KeyValuePair<K, T>.
        /// The deconstructable pattern allows key-value pairs to be automatically deconstructed into a tuple.
        /// </summary>
        /// <typeparam name="K">Type of key</typeparam>
        /// <typeparam name="T">Type of value</typeparam>
        /// <param name="pair">Reference to the current KeyValuePair<K, T></typeparam>
        /// <param name="key">Key to output</param>
        /// <param name="value">Value to output</param>
        public static void Deconstruct<K, T>(this KeyValuePair<K, T> pair, out K key, out T value) {
            // Lets a KeyValuePair be written as (key, value) in foreach and assignments.
            key = pair.Key;
            value = pair.Value;
        }
    }
}
