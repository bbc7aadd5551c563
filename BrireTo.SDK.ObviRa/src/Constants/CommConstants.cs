namespace BrireTo.SDK.ObviRa
{
    /// <summary>
    /// Request paths and limits of the commands sent to a meter.
    /// </summary>
    public static class CommConstants
    {
        /// <summary>
        /// All of the meter's settings.
        /// </summary>
        public const string GET_SETTINGS = "settings";

        /// <summary>
        /// The settings the meter lets a client write.
        /// </summary>
        public const string GET_SETTINGS_RW = "settings/rw";

        /// <summary>
        /// Posts new settings (a JSON object of name and value).
        /// </summary>
        public const string SET_SETTINGS = "settings/set";

        /// <summary>
        /// Reads a block of a file on the meter.
        /// </summary>
        public const string GET_FILE = "file";

        /// <summary>
        /// Calls a function of the meter's SDK: "sdk/&lt;function&gt;?&lt;arguments&gt;".
        /// </summary>
        public const string SDK_CALL = "sdk";

        public const int DEFAULT_TIMEOUT_MS = 5000;

        public const int DEFAULT_RETRIES = 2;
    }
}
