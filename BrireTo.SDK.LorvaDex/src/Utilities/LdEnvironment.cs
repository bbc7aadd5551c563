/*
 * Implements ILdEnvironment as the process-wide description of how the application runs. It covers
 * command-line flags such as manufacturing, engineering, debug and file-upload tuning, along with
 * service toggles, target firmware versions per meter type and build constants. It also reports
 * facts about the current process and operating system. The file-system helper and build constants
 * come in through the constructor, and the args overload chains to it before storing the command
 * line. AppMode follows Debug on each read, and the settings folder is the persistence folder with
 * "Settings" joined on by Path.Combine.
 */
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
	public class LdEnvironment : ILdEnvironment
	{
		private readonly IFileSystemHelper _fileSystemHelper;
		private Dictionary<NamedCommandLineArg, string> _namedArguments;
		private bool _inManufacturing;
		private bool _inEngineering;
		private string[] _commandLineArgs;
		private bool _debug;
		private bool _finalizeInstall;
		/// <summary>
		/// Both upload settings are unsigned, so neither a retry count nor a block size can be
		/// negative.
		/// </summary>
		private uint _fileUploadRetries;
		private uint _fileUploadBlockSize;
		private bool _skipPreBoot;
		private bool _showRecalcSection;
		private ServiceToggle _enableConnService;
		private ServiceToggle _enableAutomationService;
		private bool _allowPoleAutoDownload;
		/// <summary>
		/// A firmware version string is kept for each meter type.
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
		/// Now and UtcNow read the system clock on every access, so two reads in a row can return
		/// different values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DateTime Now => DateTime.Now;

		[ExcludeFromCodeCoverage]
		public DateTime UtcNow => DateTime.UtcNow;

		[ExcludeFromCodeCoverage]
		public Dictionary<MeterType, string> TargetFirmwareVersions { set { } }

		/// <summary>
		/// PreferredConstructor tells MvvmLight's SimpleIoc to build this class with this
		/// two-service constructor. The args overload is then left for callers that hold a command
		/// line.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[PreferredConstructor]
		public LdEnvironment(IFileSystemHelper fileSystemHelper, IBuildConstants buildConstants)
		{
			_fileSystemHelper = fileSystemHelper;
			_buildConstants = buildConstants;
		}

		[ExcludeFromCodeCoverage]
		public LdEnvironment(IFileSystemHelper fileSystemHelper, IBuildConstants buildConstants, string[] args) : this(fileSystemHelper, buildConstants)
		{
			// A null args array is replaced by an empty one, so CommandLineArgs is never null once
			// this constructor has run.
			CommandLineArgs = args ?? new string[0];
		}

		[ExcludeFromCodeCoverage]
		private void InitCommandLineArgs(string[] args) { }

		[ExcludeFromCodeCoverage]
		private void ParseCommandLineArgs() { }

		[ExcludeFromCodeCoverage]
		private void CleanCommandLineArgs(string[] args) { }

		/// <summary>
		/// The current process is queried afresh on each read of ProcessName.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public string ProcessName => System.Diagnostics.Process.GetCurrentProcess().ProcessName;

		/// <summary>
		/// AppContext.BaseDirectory is the folder the application's assemblies were loaded from,
		/// which is not the current working directory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public string ProcessLocation => AppContext.BaseDirectory;

		[ExcludeFromCodeCoverage]
		public bool Is64BitOs => Environment.Is64BitOperatingSystem;

		[ExcludeFromCodeCoverage]
		public bool Is64BitProcess => Environment.Is64BitProcess;

		[ExcludeFromCodeCoverage]
		public IBuildConstants BuildConstants => _buildConstants;

		/// <summary>
		/// Directory.CreateDirectory also creates any missing parent folders and does nothing when
		/// the folder already exists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void CreateDirectory(string path) { System.IO.Directory.CreateDirectory(path); }

		/// <summary>
		/// A debug run is a development run.
		/// </summary>
		public AppModeType AppMode => Debug ? AppModeType.Development : AppModeType.Release;

		public bool IsClone { get; set; }

		/// <summary>
		/// The folder of the application's own files (on the phone, under its storage folder).
		/// </summary>
		public string LocalDataFolder => GeneralUtilities.PersistenceFolder;

		/// <summary>
		/// Root of the application's own settings, inside its local data folder.
		/// </summary>
		public string LocalAppSoftware => System.IO.Path.Combine(LocalDataFolder, "Settings");
	}
}
