using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.VelveDor.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// Counts the open instances of the G4 export (a file being exported keeps one open).
    /// </summary>
    public class G4Manager
    {
        private readonly HashSet<object> _instances = new HashSet<object>();

        public bool HasInstances
        {
            get
            {
                lock (_instances)
                {
                    return _instances.Count > 0;
                }
            }
        }

        /// <summary>
        /// Counts <paramref name="instance"/> as open until the returned object is disposed.
        /// </summary>
        public IDisposable Register(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }

            lock (_instances)
            {
                _instances.Add(instance);
            }
            return new Registration(this, instance);
        }

        private void Unregister(object instance)
        {
            lock (_instances)
            {
                _instances.Remove(instance);
            }
        }

        private sealed class Registration : IDisposable
        {
            private G4Manager _owner;
            private readonly object _instance;

            public Registration(G4Manager owner, object instance)
            {
                _owner = owner;
                _instance = instance;
            }

            public void Dispose() => Interlocked.Exchange(ref _owner, null)?.Unregister(_instance);
        }
    }

    /// <summary>
    /// A G4 sensor attached to the application; it is reached as a meter port.
    /// </summary>
    public interface IG4Sensor : ITargetDevicePort
    {
        bool IsConnected { get; }
    }

    /// <summary>
    /// A meter view model that checks the port its files come over.
    /// </summary>
    public interface IMeterPortVerifier
    {
        Task VerifyTargetPort();
    }

    /// <summary>
    /// Commands that every kind of meter port understands.
    /// </summary>
    public static class DeviceNeutralCommands
    {
        public const string CancelCommand = "Cancel";

        /// <summary>
        /// Tells the port to stop the download it is sending; null when it is not connected.
        /// </summary>
        public static Task<JObject> CancelG4Download(ITargetDevicePort port)
        {
            if (port == null || !port.Connected)
            {
                return Task.FromResult<JObject>(null);
            }

            return port.SendAsync(CancelCommand);
        }
    }

    /// <summary>
    /// The settings of file conversion.
    /// </summary>
    public class ConversionViewModel
    {
        /// <summary>
        /// Whether replaced files go to the recycle bin rather than being deleted.
        /// </summary>
        public bool SendToRecycleBin { get; set; }
    }
}
