using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// Process-wide environment: command-line switches, build constants, service toggles, paths
    /// and clock access.
    /// </summary>
    public interface ILdEnvironment
    {
        string[] CommandLineArgs { get; }
        bool Debug { get; }
        bool InManufacturing { get; }
        bool FinalizeInstall { get; }
        bool SkipPreBoot { get; }
        bool ShowRecalcSection { get; }
        uint FileUploadRetries { get; }
        uint FileUploadBlockSize { get; }
        string ConnectionServiceName { get; }
        string AutomationServiceName { get; }
        ServiceToggle EnableConnService { get; }
        ServiceToggle EnableAutomationService { get; }

        AppModeType AppMode { get; }

        /// <summary>
        /// True when this process runs as a clone, with its own copy of the stores.
        /// </summary>
        bool IsClone { get; }

        /// <summary>
        /// Root key of the application's own settings.
        /// </summary>
        string LocalAppSoftware { get; }

        /// <summary>
        /// Folder for local application data.
        /// </summary>
        string LocalDataFolder { get; }

        /// <summary>
        /// Name of the user running the process.
        /// </summary>
        Task<string> CurrentUserName() => Task.FromResult(System.Environment.UserName);

        DateTime Now { get; }
        DateTime UtcNow { get; }
        string ProcessName { get; }
        string ProcessLocation { get; }
        bool Is64BitOs { get; }
        bool Is64BitProcess { get; }
        IBuildConstants BuildConstants { get; }

        void CreateDirectory(string path);
    }
}
