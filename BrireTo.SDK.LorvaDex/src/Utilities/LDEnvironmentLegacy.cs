namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;

    /// <summary>
    /// Legacy LdEnviorment providing static access to ILdEnvironment
    /// </summary>
    public static class LDEnvironmentLegacy
    {
        /// <summary>
        /// The instance
        /// </summary>
        private static ILdEnvironment s_instance;

        /// <summary>
        /// Gets a value indicating whether this <see cref="LDEnvironmentLegacy"/> is debug.
        /// </summary>
        /// <value>
        ///   <c>true</c> if debug; otherwise, <c>false</c>.
        /// </value>
        public static bool Debug => s_instance.Debug;

        /// <summary>
        /// Gets the name of the connection service.
        /// </summary>
        /// <value>
        /// The name of the connection service.
        /// </value>
        public static string ConnectionServiceName => s_instance.ConnectionServiceName;

        /// <summary>
        /// Gets the name of the automation service.
        /// </summary>
        /// <value>
        /// The name of the automation service.
        /// </value>
        public static string AutomationServiceName => s_instance.AutomationServiceName;

        /// <summary>
        /// Gets a value indicating whether [finalize install].
        /// </summary>
        /// <value>
        /// <c>true</c> if [finalize install]; otherwise, <c>false</c>.
        /// </value>
        public static bool FinalizeInstall => s_instance.FinalizeInstall;

        /// <summary>
        /// Gets a value indicating whether [show recalc section].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show recalc section]; otherwise, <c>false</c>.
        /// </value>
        public static bool ShowRecalcSection => s_instance.ShowRecalcSection;

        /// <summary>
        /// Gets the file upload retries.
        /// </summary>
        /// <value>
        /// The file upload retries.
        /// </value>
        public static uint FileUploadRetries => s_instance.FileUploadRetries;

        /// <summary>
        /// Gets the size of the file upload block.
        /// </summary>
        /// <value>
        /// The size of the file upload block.
        /// </value>
        public static uint FileUploadBlockSize => s_instance.FileUploadBlockSize;

        /// <summary>
        /// Gets the command line arguments.
        /// </summary>
        /// <value>
        /// The command line arguments.
        /// </value>
        public static string[] CommandLineArgs => s_instance.CommandLineArgs;

        /// <summary>
        /// Gets a value indicating whether [in manufacturing].
        /// </summary>
        /// <value>
        /// <c>true</c> if [in manufacturing]; otherwise, <c>false</c>.
        /// </value>
        public static bool InManufacturing => s_instance.InManufacturing;

        /// <summary>
        /// Gets a value indicating whether [skip pre boot].
        /// </summary>
        /// <value>
        /// <c>true</c> if [skip pre boot]; otherwise, <c>false</c>.
        /// </value>
        public static bool SkipPreBoot => s_instance.SkipPreBoot;

        /// <summary>
        /// Gets the enable conn service.
        /// </summary>
        public static ServiceToggle EnableConnService => s_instance.EnableConnService;

        /// <summary>
        /// Gets the enable automation service.
        /// </summary>
        public static ServiceToggle EnableAutomationService => s_instance.EnableAutomationService;
    }
}
