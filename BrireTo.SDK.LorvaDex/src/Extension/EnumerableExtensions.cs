namespace BrireTo.SDK.LorvaDex.Extensions {
    using System.Collections.Generic;

    public static class EnumerableExtensions {
        /// <summary>
        /// The value held under the key, as T; default where there is none or it is of another type.
        /// </summary>
        public static T Get<T>(this IDictionary<string, object> values, string key) {
            return values != null && values.TryGetValue(key, out var value) && value is T typed ? typed : default;
        }

        /// <summary>
        /// The first four items as a tuple; missing items are default(T).
        /// </summary>
        public static (T, T, T, T) ToValueTuple4<T>(this IList<T> items) {
            T At(int i) => i < items.Count ? items[i] : default;
            return (At(0), At(1), At(2), At(3));
        }
    }
}
