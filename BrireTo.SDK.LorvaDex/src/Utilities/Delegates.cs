/*
 * Event-argument types for progress reports, annotation changes, BLE advertising and data, failed
 * HTTP requests, device detection and connection changes, plus a disposable wrapper around an
 * AutoResetEvent. ProgressEventArgs can be filled by its constructors. Each of the other types has
 * an empty constructor and is filled through its property setters. The types share no state with
 * one another. CustomSemaphore owns its event and signals it once before disposing it. Its nested
 * CriticalSectionLifeSpan signals an event on every Dispose and never disposes it.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Core;
    using BrireTo.SDK.LorvaDex.Interface;
    using BrireTo.SDK.LorvaDex.Legacy;
    using System;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public partial class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Text of the report; null when the caller gives none.
        /// </summary>
        private string _message;
        /// <summary>
        /// Percentage of the work done. There is no range check, so values outside 0 to 100 are
        /// kept exactly as given.
        /// </summary>
        private int _percent;
        /// <summary>
        /// Items done so far. It is not checked against Total or Percent, so all three can
        /// disagree.
        /// </summary>
        private int _count;
        /// <summary>
        /// Number of items in all; for example, Count 3 and Total 12 report 3 of 12 files.
        /// </summary>
        private int _total;

        /// <summary>
        /// Every argument is optional. new ProgressEventArgs() gives a null message and three
        /// zeros, and new ProgressEventArgs("Copying", 25, 3, 12) reports 3 of 12 items at 25
        /// percent. A lone int goes to the percent-only constructor, because an int cannot bind to
        /// msg.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProgressEventArgs(string msg = null, int percent = 0, int count = 0, int total = 0)
        {
            this._message = msg;
            this._percent = percent;
            this._count = count;
            this._total = total;
        }

        /// <summary>
        /// A report of the percentage alone.
        /// </summary>
        public ProgressEventArgs(int percent) : this(null, percent)
        {
        }

        /// <summary>
        /// All four properties read and write the fields the constructor filled, so one instance
        /// can be reused for later reports by setting them again.
        /// </summary>
        public string Message
        {
            get => this._message;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._message = value;
        }

        public int Percent
        {
            get => this._percent;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._percent = value;
        }

        public int Count
        {
            get => this._count;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._count = value;
        }

        public int Total
        {
            get => this._total;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._total = value;
        }
    }

    /// <summary>
    /// Carries one annotation change in the public field noteChange, which the constructor leaves
    /// unset.
    /// </summary>
    public class AnnotationChangedEventArgs : EventArgs
    {
        public AnnotChange noteChange;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnnotationChangedEventArgs()
        {
        }
    }

    /// <summary>
    /// Carries advertising data from one device: its id, its meter key and the parsed advertising
    /// payload, all set after construction.
    /// </summary>
    public class BleAdvDataEventArgs : EventArgs
    {
        private string _id;
        private string _meterKey;
        private LDBleAdvData _advData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BleAdvDataEventArgs()
        {
        }

        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._id = value;
        }

        public string MeterKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._meterKey = value;
        }

        public LDBleAdvData AdvData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._advData = value;
        }
    }

    /// <summary>
    /// Carries raw bytes from a BLE device with its id, plus flags telling whether the device was
    /// connected and whether the bytes are advertising data.
    /// </summary>
    public class BleDataIdEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the caller's array itself, not a copy, so later writes to that array show through
        /// this object.
        /// </summary>
        private byte[] _data;
        private string _id;
        private bool _isConnected;
        private bool _isAdvertisingData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BleDataIdEventArgs()
        {
        }

        public byte[] Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._data = value;
        }

        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._id = value;
        }

        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._isConnected = value;
        }

        public bool IsAdvertisingData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._isAdvertisingData = value;
        }
    }

    /// <summary>
    /// Describes an HTTP request that failed: the query and payload sent, the response received,
    /// the request's cancellation token and a Retry flag.
    /// </summary>
    public class HandleRequestFailureEventArgs : EventArgs
    {
        private string _query;
        private byte[] _payload;
        private HttpResponseMessage _response;
        /// <summary>
        /// CancellationToken is a struct, so the setter keeps a copy, which still observes the same
        /// cancellation source.
        /// </summary>
        private CancellationToken _cancelationToken;
        private bool _retry;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandleRequestFailureEventArgs()
        {
        }

        public string Query
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._query = value;
        }

        public byte[] Payload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._payload = value;
        }

        public HttpResponseMessage Response
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._response = value;
        }

        public CancellationToken CancelationToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._cancelationToken = value;
        }

        public bool Retry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._retry = value;
        }
    }

    /// <summary>
    /// Describes a detected meter: its type, serial number, id, connection type, whether
    /// authentication is needed, its known-meter entry and its meter key.
    /// </summary>
    public class DeviceDetectionEventArgs : EventArgs
    {
        private MeterType _meterType;
        private string _serialNumber;
        private string _id;
        private ConnectionType _connectionType;
        private bool _authRequired;
        private KnownMeterEntry _entry;
        private string _meterKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceDetectionEventArgs()
        {
        }

        public MeterType MeterType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._meterType = value;
        }

        public string SerialNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._serialNumber = value;
        }

        public string Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._id = value;
        }

        public ConnectionType ConnectionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._connectionType = value;
        }

        public bool AuthRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._authRequired = value;
        }

        public KnownMeterEntry Entry
        {
            // Entry is the only property of this class with a getter, so a handler can read the
            // matched entry back.
            get => this._entry;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._entry = value;
        }

        public string MeterKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._meterKey = value;
        }
    }

    /// <summary>
    /// Reports a change to the connection with the numeric Id, holding the connection before the
    /// change and the one after it.
    /// </summary>
    public class ConnectionAggregationEventArgs : EventArgs
    {
        private int _id;
        private ILDConnection _oldConnection;
        private ILDConnection _newConnection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionAggregationEventArgs()
        {
        }

        public int Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._id = value;
        }

        public ILDConnection OldConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._oldConnection = value;
        }

        public ILDConnection NewConnection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._newConnection = value;
        }

        /// <summary>
        /// Whether the connection was found, lost or changed.
        /// </summary>
        public ConnectionAggregationType Type { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }

    /// <summary>
    /// Owns the AutoResetEvent it is given and releases it on Dispose. With the parameterless
    /// constructor there is no event, so Dispose only marks the object disposed.
    /// </summary>
    public class CustomSemaphore : IDisposable
    {
        private AutoResetEvent _mutex;
        private bool _ownsMutex;
        private bool _disposedValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSemaphore(AutoResetEvent mutex)
        {
            this._mutex = mutex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSemaphore()
        {
        }

        /// <summary>
        /// Runs once, because the flag makes later calls do nothing. With disposing true, the event
        /// is set before it is disposed, so one waiting thread is released first. With disposing
        /// false, the event is neither set nor disposed, only dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposedValue)
            {
                if (disposing && (this._mutex != null))
                {
                    this._mutex.Set();
                    this._mutex.Dispose();
                }
                this._mutex = null;
                this._disposedValue = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Always passes true, so a direct call both signals and disposes the event.
            this.Dispose(true);
        }

        /// <summary>
        /// Scope guard over an event it does not own. Disposing it sets the event, which lets one
        /// waiter through, but never disposes the event. Each Dispose call sets it again, and a
        /// null event makes Dispose throw NullReferenceException.
        /// </summary>
        private class CriticalSectionLifeSpan : IDisposable
        {
            private AutoResetEvent _mutex;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CriticalSectionLifeSpan(AutoResetEvent mutex)
            {
                this._mutex = mutex;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                this._mutex.Set();
            }
        }
    }
}
