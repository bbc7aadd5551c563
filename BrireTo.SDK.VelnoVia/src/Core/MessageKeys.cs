namespace BrireTo.SDK.VelnoVia.Core
{
	/// <summary>
	/// Keys of the messages a meter model exchanges through the EventAggregator. Each key is one
	/// bit with a name; keys combine with | into a set to subscribe to, and a single key compares
	/// equal to the message name it is published under.
	/// </summary>
	public readonly struct MessageKeys
	{
		private readonly ulong _bits;

		private readonly string _name;

		private MessageKeys(string name, ulong bits)
		{
			_name = name;
			_bits = bits;
		}

		public static readonly MessageKeys FileListUpdated = new MessageKeys(nameof(FileListUpdated), 1UL << 0);

		public static readonly MessageKeys OnMeterDisconnected = new MessageKeys(nameof(OnMeterDisconnected), 1UL << 1);

		public static readonly MessageKeys OnMeterConnectedTimeout = new MessageKeys(nameof(OnMeterConnectedTimeout), 1UL << 2);

		public static readonly MessageKeys OnMeterConnectedAndReady = new MessageKeys(nameof(OnMeterConnectedAndReady), 1UL << 3);

		public static readonly MessageKeys OnLoweredRTC = new MessageKeys(nameof(OnLoweredRTC), 1UL << 4);

		public static readonly MessageKeys OnDetailChanged = new MessageKeys(nameof(OnDetailChanged), 1UL << 5);

		public static readonly MessageKeys OnReportError = new MessageKeys(nameof(OnReportError), 1UL << 6);

		public static readonly MessageKeys OnMeterReadError = new MessageKeys(nameof(OnMeterReadError), 1UL << 7);

		public static readonly MessageKeys OnMeterMayNeedReboot = new MessageKeys(nameof(OnMeterMayNeedReboot), 1UL << 8);

		/// <summary>
		/// Name of a single key, the message name it is published under; null for a combined set.
		/// </summary>
		public string Name => _name;

		/// <summary>
		/// The set holding the keys of both operands.
		/// </summary>
		public static MessageKeys operator |(MessageKeys left, MessageKeys right)
		{
			var bits = left._bits | right._bits;
			return new MessageKeys(bits == left._bits ? left._name : bits == right._bits ? right._name : null, bits);
		}

		/// <summary>
		/// True when this set and the other share a key.
		/// </summary>
		public bool Overlaps(MessageKeys other)
		{
			return (_bits & other._bits) != 0;
		}

		/// <summary>
		/// True when this is a single key published under the given message name.
		/// </summary>
		public bool Equals(string messageName)
		{
			return _name != null && string.Equals(_name, messageName, System.StringComparison.Ordinal);
		}

		public override string ToString()
		{
			return _name ?? $"0x{_bits:X}";
		}
	}
}
