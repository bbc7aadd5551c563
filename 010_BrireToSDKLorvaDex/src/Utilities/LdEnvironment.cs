using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	/// <summary>
	/// Process-wide environment: command-line switches, build constants, service toggles, firmware
	/// targets and clock access.
	/// </summary>
	public class LdEnvironment : ILdEnvironment
	{
		private readonly IFileSystemHelper _fileSystemHelper;
		/// <summary>
		/// Named arguments are keyed by enum, so each switch can hold only one value; a repeated
		/// switch keeps just one.
		/// </summary>
		private Dictionary<NamedCommandLineArg, string> _namedArguments;
		private bool _inManufacturing;
		private bool _inEngineering;
		private string[] _commandLineArgs;
		private bool _debug;
		private bool _finalizeInstall;
		/// <summary>
		/// Unsigned, so retry count and block size can never be negative.
		/// </summary>
		private uint _fileUploadRetries;
		private uint _fileUploadBlockSize;
		private bool _skipPreBoot;
		private bool _showRecalcSection;
		private ServiceToggle _enableConnService;
		private ServiceToggle _enableAutomationService;
		private bool _allowPoleAutoDownload;
		/// <summary>
		/// One target firmware version string per meter type.
		/// </summary>
		private Dictionary<MeterType, string> _targetFirmwareVersions;
		private readonly string _buildDate;
		private readonly string _buildCommitHash;

		private readonly IBuildConstants _buildConstants;

		[ExcludeFromCodeCoverage]
		public bool InManufacturing { get; set; }

		[ExcludeFromCodeCoverage]
		public bool InEngineering { set { } }

		[ExcludeFromCodeCoverage]
		public string[] CommandLineArgs { get; private set; }

		[ExcludeFromCodeCoverage]
		public bool Debug { get; private set; }

		[ExcludeFromCodeCoverage]
		public string ConnectionServiceName { get; }

		[ExcludeFromCodeCoverage]
		public string AutomationServiceName { get; }

		[ExcludeFromCodeCoverage]
		public bool FinalizeInstall { get; private set; }

		[ExcludeFromCodeCoverage]
		public uint FileUploadRetries { get; private set; }

		[ExcludeFromCodeCoverage]
		public uint FileUploadBlockSize { get; private set; }

		[ExcludeFromCodeCoverage]
		public bool SkipPreBoot { get; private set; }

		[ExcludeFromCodeCoverage]
		public bool ShowRecalcSection { get; set; }

		[ExcludeFromCodeCoverage]
		public ServiceToggle EnableConnService { get; set; }

		[ExcludeFromCodeCoverage]
		public ServiceToggle EnableAutomationService { get; set; }

		[ExcludeFromCodeCoverage]
		public bool AllowPoleAutoDownload { set { } }

		/// <summary>
		/// Clock reads go through Now and UtcNow so callers do not read the system clock directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DateTime Now { get; }

		[ExcludeFromCodeCoverage]
		public DateTime UtcNow { get; }

		[ExcludeFromCodeCoverage]
		public Dictionary<MeterType, string> TargetFirmwareVersions { set { } }

		/// <summary>
		/// Marked as preferred so the MVVM Light container builds this overload; the args overload
		/// is for callers that pass a command line explicitly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[PreferredConstructor]
		public LdEnvironment(IFileSystemHelper fileSystemHelper, IBuildConstants buildConstants) { }

		[ExcludeFromCodeCoverage]
		public LdEnvironment(IFileSystemHelper fileSystemHelper, IBuildConstants buildConstants, string[] args) { }

		/// <summary>
		/// Command-line handling is split into init, clean and parse steps.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private void InitCommandLineArgs(string[] args) { }

		[ExcludeFromCodeCoverage]
		private void ParseCommandLineArgs() { }

		[ExcludeFromCodeCoverage]
		private void CleanCommandLineArgs(string[] args) { }

		[ExcludeFromCodeCoverage]
		public string ProcessName { get; }

		[ExcludeFromCodeCoverage]
		public string ProcessLocation { get; }

		/// <summary>
		/// Reported separately from the process bitness, since a 32-bit process can run on a 64-bit
		/// OS.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public bool Is64BitOs { get; }

		[ExcludeFromCodeCoverage]
		public bool Is64BitProcess { get; }

		[ExcludeFromCodeCoverage]
		public IBuildConstants BuildConstants { get; }

		[ExcludeFromCodeCoverage]
		public void CreateDirectory(string path) { System.IO.Directory.CreateDirectory(path); }

		/// <summary>
		/// A debug run is a development run.
		/// </summary>
		public AppModeType AppMode => Debug ? AppModeType.Development : AppModeType.Release;

		public bool IsClone { get; set; }

		/// <summary>
		/// The application's folder under the user's local application data.
		/// </summary>
		public string LocalDataFolder => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
			System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "BrireTo");

		/// <summary>
		/// Root of the application's own settings, inside its local data folder.
		/// </summary>
		public string LocalAppSoftware => System.IO.Path.Combine(LocalDataFolder, "Settings");
	}
}
