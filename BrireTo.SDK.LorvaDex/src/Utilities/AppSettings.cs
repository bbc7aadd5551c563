namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Legacy;

    /// <summary>
    /// Process-wide settings of the SDK.
    /// </summary>
    public static class AppSettings
    {
        public class VelmeRa
        {
            public static VelmeRa Instance { get; } = new VelmeRa();

            /// <summary>
            /// Level of file debug output; off unless set.
            /// </summary>
            public Setting<int> FileDebug { get; } = new Setting<int>(Functions.DEBUG_DISABLED);
        }

        /// <summary>
        /// One setting's value.
        /// </summary>
        public class Setting<T>
        {
            public Setting(T value)
            {
                Value = value;
            }

            public T Value { get; set; }
        }
    }
}
