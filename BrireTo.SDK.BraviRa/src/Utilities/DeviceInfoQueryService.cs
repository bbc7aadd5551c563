/*
 * Queries a device over HTTP for its build info, its meter type and named properties, and turns
 * any failure into null or MeterType.Unknown instead of an exception. Every request goes through
 * one HttpClient that is created on first use and has a 5-second timeout. GetBuildInfo and
 * GetProperty expect a JSON envelope whose "status" must be 200 and whose "data" is itself a JSON
 * text. When timing is asked for, they record round-trip milliseconds in a shared dictionary.
 * GetMeterType sorts the /status reply by substring tests, and GetTypeByProduct maps that result
 * through MeterTypes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Legacy;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
	public partial class DeviceInfoQueryService : IDeviceInfoQueryService
	{
		/// <summary>
		/// Round-trip times keyed by "build" or by the "command" field of a property reply; a later
		/// call with the same key overwrites the earlier time.
		/// </summary>
		private readonly Dictionary<string, long> _roundTripMilliseconds = new Dictionary<string, long>();
		private static LogType _logType = LogType.ConsoleAndMemory;
		public Dictionary<string, long> RoundTripMilliseconds => _roundTripMilliseconds;
		static DeviceInfoQueryService()
		{
		}
		private static LogType Logging
		{
			set
			{
			}
		}
		private HttpClient _client;
		/// <summary>
		/// The client is built once and reused by every query. A device slower than 5 seconds makes
		/// the request throw, and each caller's catch turns that into null or Unknown.
		/// </summary>
		private HttpClient Client
		{
			get
			{
				if (_client == null)
				{
					_client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = BrireTo.SDK.BraviRa.Legacy.SLMServerCompatibility.Accept })
					{
						Timeout = new TimeSpan(0, 0, 5)
					};
				}
				return _client;
			}
		}
		public DeviceInfoQueryService()
		{
		}
		public async Task<JObject> GetBuildInfo(bool secure, string endpoint, bool calcRoundTripTime)
		{
			try
			{
				Stopwatch stopwatch = null;
				if (calcRoundTripTime)
				{
					stopwatch = new Stopwatch();
					stopwatch.Start();
				}
				HttpClient client = Client;
				string url = (secure ? "https" : "http") + "://" + endpoint + "/query?command=build";
				string text = await client.GetStringAsync(url);
				if (calcRoundTripTime)
				{
					// The time is read before parsing, so it covers only the HTTP fetch.
					_roundTripMilliseconds["build"] = stopwatch.ElapsedMilliseconds;
				}
				JObject result = JsonConvert.DeserializeObject<JObject>(text);
				// A reply is accepted only when its status is 200 and it carries a data field;
				// data is a JSON text that is parsed a second time.
				if (((dynamic)result).status != 200)
				{
					return null;
				}
				if (((dynamic)result).data == null)
				{
					return null;
				}
				return JObject.Parse((string)result["data"]);
			}
			catch (Exception)
			{
				return null;
			}
		}
		public async Task<MeterType> GetTypeByProduct(bool secure, string endpoint)
		{
			return new MeterTypes().GetByMeterType(await GetMeterType(secure, endpoint));
		}
		public async Task<MeterType> GetMeterType(bool secure, string endpoint)
		{
			try
			{
				if (DeviceInfoQueryService._logType.HasFlag(LogType.Console))
				{
					Console.WriteLine("Getting response1");
				}
				string url = (secure ? "https" : "http") + "://" + endpoint + "/status";
				if (DeviceInfoQueryService._logType.HasFlag(LogType.Console))
				{
					Console.WriteLine($"Hitting TCP socket at {url}");
				}
				// The tests run in order and the first match wins. A reply containing both "bin"
				// and "200" is Binary, and "501" is tested before "200", so it wins over it. Any
				// other reply with a "{" counts as LDApp.
				string str = await Client.GetStringAsync(url);
				if (str.Contains("bin"))
				{
					return MeterType.Binary;
				}
				if (str.Contains("mod"))
				{
					return MeterType.Modbus;
				}
				if (DeviceInfoQueryService._logType.HasFlag(LogType.Console))
				{
					// Only replies that matched neither "bin" nor "mod" reach this log line.
					Console.WriteLine($"Response is {str}");
				}
				if (str.Contains("501"))
				{
					return MeterType.Unknown;
				}
				if (str.Contains("srl"))
				{
					return MeterType.Legacy;
				}
				if (str.Contains("400"))
				{
					return MeterType.Legacy;
				}
				if (str.Contains("200"))
				{
					return MeterType.LDApp;
				}
				if (str.Contains("401"))
				{
					return MeterType.LDApp;
				}
				if (str.Contains("{"))
				{
					return MeterType.LDApp;
				}
				return MeterType.Unknown;
			}
			catch (Exception)
			{
				return MeterType.Unknown;
			}
		}
		public async Task<JObject> GetProperty(bool secure, string endpoint, PropertyType type, bool calcRoundTripTime)
		{
			try
			{
				Stopwatch stopwatch = new Stopwatch();
				if (calcRoundTripTime)
				{
					stopwatch.Start();
				}
				// The enum value is appended by name, so PropertyType.State gives
				// "/query?command=State".
				string uri = (secure ? "https" : "http") + "://" + endpoint + "/query?command=" + type;
				string text = await Client.GetStringAsync(uri);
				if (calcRoundTripTime)
				{
					// The reply is parsed once here only to read "command" for the timing key. If
					// "command" is missing, the key is null and the dictionary throws, which the
					// catch below turns into a null result.
					JObject reply = JObject.Parse(text);
					long milliseconds = stopwatch.ElapsedMilliseconds;
					_roundTripMilliseconds[reply.Value<string>("command")] = milliseconds;
				}
				JObject result = JObject.Parse(text);
				if (((dynamic)result).status != 200)
				{
					return null;
				}
				if (((dynamic)result).data == null)
				{
					return null;
				}
				return JObject.Parse((string)result["data"]);
			}
			catch (Exception)
			{
				return null;
			}
		}
		public Task<JObject> GetState(bool secure, string endpoint, long milliseconds)
		{
			// Timing is always on here, so every state query stores its time under the reply's
			// command.
			return GetProperty(secure, endpoint, PropertyType.State, calcRoundTripTime: true);
		}
	}
}
