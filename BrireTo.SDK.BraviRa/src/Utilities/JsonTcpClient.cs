/*
 * Carries JSON objects over a TCP connection and matches replies to pending requests by message
 * id. Each pending request is a TaskCompletionSource stored under its id in _awaitingResponse.
 * ProcessMessageAsResponse reads the id from an incoming message, and SendResponseToClient
 * completes the matching entry and removes it. Incoming bytes collect in _receiveBuffer, and
 * ParseWholeMessage turns a prefix of them into text and a JObject, sending debug-marked text to
 * the debug method. Dispose stops pings and drops pending requests, then closes the writer and
 * socket under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities
{
	public partial class JsonTcpClient : ILDMessageChannel<JObject>, IAsyncInitialization, IDisposable
	{
		private uint _msgIdCounter = 1u;
		/// <summary>
		/// An entry is removed once its reply is delivered, so a second reply with the same id
		/// finds nothing and is ignored.
		/// </summary>
		private Dictionary<uint, TaskCompletionSource<JObject>> _awaitingResponse = new Dictionary<uint, TaskCompletionSource<JObject>>();
		private const int PING_CYCLE_MAX = 20;
		private TcpClient _client;
		private object _lock = new object();
		private StreamWriter _writer;
		private List<byte> _receiveBuffer = new List<byte>();
		private bool _doPings;
		private bool _isDisposed;
		public Task Initialization
		{
			get;
			private set;
		}
		public LogType Logging
		{
			set
			{
				_logging = value;
			}
		}
		private LogType _logging;
		public bool Listening
		{
			set
			{
				_listening = value;
			}
		}
		private bool _listening;
		public event ChannelMessageHandler<JObject> Received;
		public event EventHandler Disconnected;
		public JsonTcpClient(TcpClient client, LogType logType = LogType.None)
		{
			_client = client;
		}
		public JsonTcpClient(string host, Task<ushort> initWaiter, bool listening = false, LogType logType = LogType.None)
		{
			Initialization = InitializeConnection(host, initWaiter);
		}
		private void ParseWholeMessage(int ending, out string msgStr, out JObject message)
		{
			// Takes ending-1 bytes from the start, so with ending=10 the bytes at index 0 to 8 are
			// decoded and index 9 is left out; the buffer itself is not trimmed here.
			byte[] array = _receiveBuffer.GetRange(0, ending - 1).ToArray();
			msgStr = Encoding.UTF8.GetString(array);
			// Debug-marked text has "@_Notify" removed and goes to the debug method. It is then
			// wrapped under key "32" instead of being parsed as a JSON message.
			if (LookForDebug("99: " + msgStr))
			{
				msgStr = msgStr.Replace("@_Notify", "");
				BrireTo.SDK.LorvaDex.Utilities.FallOut.PostOffice.CallTheDebugMethod(msgStr);
				message = JObject.Parse("{\"32\":{\"" + msgStr + "\"}}");
			}
			else
			{
				message = JObject.Parse(msgStr);
			}
		}
		private void SendResponseToClient(int messageId, JObject response)
		{
			// A reply whose id has no pending entry, whether unknown or already answered, is
			// dropped without error.
			if (_awaitingResponse.ContainsKey((uint)messageId))
			{
				_awaitingResponse[(uint)messageId].SetResult(response);
				_awaitingResponse.Remove((uint)messageId);
			}
		}
		private void ProcessMessageAsResponse(JObject message)
		{
			// Messages without an id cannot be matched to a request and are not handled as
			// replies.
			if (!message.ContainsKey(ChannelMessage.MESSAGE_ID))
			{
				return;
			}
			int messageId = message.Value<int>(ChannelMessage.MESSAGE_ID);
			// A script reply carries JSON text in FROM_SCRIPT, and that text replaces the message
			// unless it is debug output.
			if (message.ContainsKey(ChannelMessage.FROM_SCRIPT))
			{
				if (LookForDebug(message.Value<string>("@!" + ChannelMessage.FROM_SCRIPT)))
				{
					BrireTo.SDK.LorvaDex.Utilities.FallOut.PostOffice.CallTheDebugMethod(message.Value<string>(ChannelMessage.FROM_SCRIPT));
				}
				else
				{
					message = (JObject)JsonConvert.DeserializeObject(message.Value<string>(ChannelMessage.FROM_SCRIPT));
				}
				string errorMsg = ((dynamic)message).displayMessage;
				JObject fail_response = null;
				// For messages of the Error type that MessageChecker reports as failures, the
				// error text is taken from the fail response's "message". When the fail response
				// has a nested "status" object, "message" is read from that object instead.
				if (((dynamic)message).type != null && ((dynamic)(int)MessageType.Error).Equals(((dynamic)message).type) && MessageChecker.IsFailResponse(out fail_response, (dynamic)message, errorMsg, logIt: false) && fail_response != null)
				{
					if (fail_response.ContainsKey("status"))
					{
						fail_response = fail_response.Value<JObject>("status");
					}
					if (fail_response.ContainsKey("message"))
					{
						errorMsg = fail_response.Value<string>("message");
					}
				}
				// Before the reply is delivered, FROM_SCRIPT receives the message's "original"
				// value and "original" receives the error text.
				message[ChannelMessage.FROM_SCRIPT] = ((dynamic)message).original;
				((dynamic)message).original = errorMsg;
				SendResponseToClient(messageId, message);
			}
			else
			{
				SendResponseToClient(messageId, message);
			}
		}
		protected virtual void Dispose(bool disposing)
		{
			// Pinging stops and pending requests are dropped before the writer and socket are
			// closed under lock(this).
			_doPings = false;
			Initialization?.Dispose();
			_awaitingResponse = null;
			lock (this)
			{
				_writer?.Dispose();
				_client?.Dispose();
			}
		}
		public void Dispose()
		{
			// _isDisposed turns repeat calls into no-ops, though GC.SuppressFinalize still runs on
			// each call.
			if (!_isDisposed)
			{
				Dispose(disposing: true);
				_isDisposed = true;
			}
			GC.SuppressFinalize(this);
		}
	}
}
