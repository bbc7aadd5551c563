/*
 * Keeps the list of known meters held in the MeterEntries option. It parses that list into
 * KnownMeterEntry items through an IDataStore and marks rows whose fields do not check out. The
 * constructor subscribes to OptionsChanged, so any change to MeterEntries reruns InitializeItems.
 * That method obtains a data store if needed, returns early when the text equals
 * _meterListContent, and writes parse-success and redundancy flags back into the options. It then
 * builds Excluded, the set of row indexes that fail validation. SerializeItems writes the store
 * back as JSON, or seeds a default entry when the stored list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Extensions;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.LorvaDex.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
	public partial class KnownMeterReader : IDisposable
	{
		private bool _isDisposed;
		private readonly Regex _serialNumberPattern;
		private IPersistenceManager _persistenceManager;
		private readonly ILogProvider _logProvider;
		private readonly ILogFile _log;
		private readonly IDataStoreProvider _dataStoreProvider;
		private readonly IPathProvider _pathProvider;
		private string _meterListContent;
		private JArray _json;
		private bool _hadParseIssue;
		private IDataStore _dataSource;
		private List<KnownMeterEntry> _items;
		private HashSet<int> _excluded;
		/// <summary>
		/// Every parsed row must contain these fields; the list is handed to the store before
		/// Parse.
		/// </summary>
		private readonly string[] _keysThatMustMatch;
		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					_persistenceManager = null;
				}
				_isDisposed = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
		}
		public bool HadParseIssue
		{
			set
			{
				_hadParseIssue = value;
			}
		}
		public virtual IDataStore DataSource
		{
			set
			{
				// Replacing the store moves the DataChange subscription to the new store, so only
				// the current store raises the handler. Assigning the same store again changes
				// nothing.
				if (_dataSource != value)
				{
					if (_dataSource != null)
					{
						_dataSource.DataChange -= DataSource_DataChange;
					}
					_dataSource = value;
					if (_dataSource != null)
					{
						_dataSource.DataChange += DataSource_DataChange;
					}
				}
			}
		}
		public List<KnownMeterEntry> Items => _items;
		public HashSet<int> Excluded => _excluded;
		public IPathProvider PathProvider => _pathProvider;
		public IPersistenceManager PersistenceManager => _persistenceManager;
		public IDataStoreProvider DataStoreProvider => _dataStoreProvider;
		public ILogProvider LogProvider => _logProvider;
		[PreferredConstructor]
		public KnownMeterReader(IPersistenceManager persistenceManager, IDataStoreProvider dataStoreProvider, ILogProvider logProvider)
		{
			// Subscribed before InitializeItems runs, while Settings_PropertyChanged is attached
			// only after the first load.
			persistenceManager.OptionsChanged += PersistenceManager_OptionsChanged;
			_persistenceManager = persistenceManager;
			_logProvider = logProvider;
			_log = logProvider.GetLogFile(GetType());
			_dataStoreProvider = dataStoreProvider;
			_keysThatMustMatch = new string[2] { "ip", "port" };
			InitializeItems();
			persistenceManager.OptionsChanged += Settings_PropertyChanged;
			// The pattern matches the leading run of characters that are not a backslash, space,
			// parenthesis or slash; for "AB12 (x)" it matches "AB12".
			string text = "\\ ()/";
			string escaped = Regex.Escape(text);
			string pattern = "^([^" + escaped + "]*)";
			_serialNumberPattern = new Regex(pattern);
		}
		private void PersistenceManager_OptionsChanged(object sender, OptionChangeType e)
		{
			if (e == OptionChangeType.MeterEntries)
			{
				InitializeItems();
			}
		}
		protected void ResolveDataSource()
		{
			IDataStore newdataSource = null;
			if (_dataSource == null)
			{
				// With no store yet, a store is fetched for the path that TryParseIPAddress gives
				// for null. Otherwise a derived store reads the entries text on a background task,
				// which sets AsyncDataSource later; nothing here waits for it.
				Validator.TryParseIPAddress(null, out var _, out var dataStorePath);
				DataSource = DataStoreProvider.GetApiDataStore(dataStorePath);
			}
			else
			{
				newdataSource = _dataSource.Derive(PersistenceManager.GetValue(OptionKey.MeterEntries));
			}
			if (newdataSource != null)
			{
				Task.Run(async delegate
				{
					_dataSource.AsyncDataSource = await newdataSource.ReadAllTextAsync(PersistenceManager.GetValue(OptionKey.MeterEntries));
				});
			}
		}
		protected virtual void InitializeItems()
		{
			if (_dataSource == null)
			{
				ResolveDataSource();
			}
			string value = PersistenceManager.GetValue(OptionKey.MeterEntries);
			// An empty option is replaced by "[ { } ]" and saved. Its single row has no ip or
			// port, so that row lands in Excluded.
			if (string.IsNullOrWhiteSpace(value))
			{
				value = "[ { } ]";
				PersistenceManager.SetValue(value, OptionKey.MeterEntries, (string)null);
			}
			if (value.Equals(_meterListContent))
			{
				return;
			}
			// Line breaks and semicolons become "|" under a fixed header; for example "a\r\nb;c"
			// becomes "a|b|c" after the header line.
			string text = "IP|Serial number,Watt-hour\n" + value.Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|")
				.Replace(";", "|")
				.Replace("\n", "|")
				.Replace(";", "|");
			_json = (JsonConvert.DeserializeObject(value) as JArray);
			_dataSource.ensureParsingContainsAllKeys(_keysThatMustMatch);
			try
			{
				_items = _dataSource.Parse(text, ItemsProcess, _hadParseIssue);
			}
			catch (Exception)
			{
				_items = new List<KnownMeterEntry>();
			}
			// Only bad entries at or after cntFixedRoutes count, and the success flag is true only
			// when there are none.
			int badEntryCount = _dataSource.BadEntries.Count((Tuple<int, string> bd) => bd.Item1 >= _dataSource.routeHeader.cntFixedRoutes);
			IPersistenceManager persistenceManager = PersistenceManager;
			if (persistenceManager != null)
			{
				persistenceManager.SetValue(badEntryCount == 0, OptionKey.MeterEntriesParseSuccess, (string)null);
			}
			// Adds the store's redundant items to the file's redundant items, with file items
			// counted once per distinct CSV line.
			int redundantCount = _dataSource.Items.Count((KnownMeterEntry redundantChk) => redundantChk.IsRedundant) + _items.Where((KnownMeterEntry fromFile) => fromFile.IsRedundant).DistinctBy((KnownMeterEntry redundantEntry) => redundantEntry.ToCsvLine(noRelaysResident: true)).Count();
			IPersistenceManager persistenceManager2 = PersistenceManager;
			if (persistenceManager2 != null)
			{
				persistenceManager2.SetValue(redundantCount > 0, OptionKey.IsMeterEntriesRedundant, (string)null);
			}
			_excluded = new HashSet<int>();
			string ip;
			string port;
			// A row is excluded if it lacks ip or port, fails the IPv4-with-port check, has no
			// parsed item at the same index, or its ip:port differs from that item's Key. One
			// index may be added several times, but the set keeps it once.
			for (int i = 0; i < _json.Count; i++)
			{
				if (_json[i]["ip"] == null || _json[i]["port"] == null)
				{
					_excluded.Add(i);
				}
				else
				{
					ip = _json[i]["ip"].Value<string>();
					port = _json[i]["port"].Value<string>();
					if (!Validator.ValidateIPv4_WithPort(ip, port, out var _, out var _))
					{
						_excluded.Add(i);
					}
					if (i >= _items.Count)
					{
						_excluded.Add(i);
						continue;
					}
					string ipAndPort = ip + ":" + port;
					if (ipAndPort != _items[i].Key)
					{
						_excluded.Add(i);
					}
					// A row with no "sn" field (a meter not found yet) has no serial number.
					string serialNumber = _json[i]["sn"]?.Value<string>();
					// Items of type Status are labelled as Legacy.
					string typeName = Enum.GetName(typeof(MeterType), _items[i].Type);
					if (typeName == "Status")
					{
						typeName = "Legacy";
					}
					string escapedSeparators = Regex.Escape("\\ ()/");
					string pattern = "^([^" + escapedSeparators + "]*)";
					string input = serialNumber ?? "";
					// Strips the leading run and keeps the rest: "AB12/7" leaves "/7", so the
					// expected label is "AB12/7 (/7): Binary". With no suffix, " ()" is dropped
					// and the label is "AB12: Binary". A mismatch is only logged and does not
					// exclude the row.
					string serialSuffix = Regex.Replace(input, pattern, "");
					if (!((serialNumber + " (" + serialSuffix + ")").Replace(" ()", "") + ": " + typeName == _items[i].MeterLabel))
					{
						_log?.Log2File("Bad entry: " + i + serialNumber + " (" + serialSuffix + ")", overwrite: false);
					}
				}
			}
		}
		public virtual void SerializeItems(bool force = false)
		{
			if (_dataSource == null)
			{
				return;
			}
			// Writes when forced or when any item has a label other than ""; a null label also
			// counts as not "".
			if (force || Items.Any((KnownMeterEntry i) => !(i.Label == "")))
			{
				string value = _dataSource.AsJson(includeBadRows: false, noRelaysResident: true);
				PersistenceManager.SetValue(value, OptionKey.MeterEntries, (string)null);
				_log?.Log2File($"Writing meter entries file to {_dataSource.TextSourceDefinition}", overwrite: false);
				return;
			}
			string getValue = PersistenceManager.GetValue(OptionKey.MeterEntries);
			// An empty stored list ("", "[]" or "[ ]") gets a loopback entry for
			// DevBinSerialNumber on port 15001. This happens only when ValidateSerialNumber_CRC
			// returns false for that number.
			if (string.IsNullOrWhiteSpace(getValue) || getValue.Trim().Equals("[]") || getValue.Trim().Equals("[ ]"))
			{
				string devBinSerialNumber = MeterTypes.DevBinSerialNumber;
				if (!new Validator(LogProvider).ValidateSerialNumber_CRC(devBinSerialNumber, out var _, out var _, out var _))
				{
					_dataSource.AddRemoteDeviceEntry(devBinSerialNumber, "127.0.0.1", 15001, 3);
					_dataSource.Redundancy(useRemovalOnIssue: true);
					_dataSource.DetectReflectiveLoop();
					string value2 = _dataSource.AsJson(needBadEntryMark: false, noRelaysResident: true, logIssue: true);
					PersistenceManager.SetValue(value2, OptionKey.MeterEntries, (string)null);
				}
			}
			// This log line also runs when nothing was written.
			_log?.Log2File($"Writing meter entries file to {_dataSource.TextSourceDefinition}", overwrite: false);
		}
		public void Add(KnownMeterEntry entry)
		{
			// The entry goes straight into the current store, so DataSource must be set before Add
			// is called.
			_dataSource.Add(entry);
		}
	}
}
