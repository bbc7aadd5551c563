// Stand-in for the phone's side of Xamarin.Forms (what iOS gives the app through 004): the main
// thread with its message queue, timers, the platform services and system resources. It runs the
// app's pages in memory; Screen shows them as text and takes the touches.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// The phone's main thread: one queue of work, run in order on the thread that calls Run.
    /// </summary>
    public class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private Thread _thread;

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public void Post(Action action) => _queue.Add(action);

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _queue.Add(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        /// <summary>
        /// Makes the calling thread the main thread.
        /// </summary>
        public void Attach()
        {
            _thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        /// <summary>
        /// Runs queued work until the queue has stayed empty for the quiet time, or until the
        /// limit, so that what a touch started has settled before the screen is drawn.
        /// </summary>
        public void RunUntilIdle(TimeSpan quiet, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (DateTime.UtcNow < end)
            {
                if (!_queue.TryTake(out var action, quiet))
                    return;
                Execute(action);
            }
        }

        /// <summary>
        /// Runs queued work until the condition holds or the limit passes.
        /// </summary>
        public bool RunUntil(Func<bool> condition, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (!condition())
            {
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                if (_queue.TryTake(out var action, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50)))
                    Execute(action);
            }
            return true;
        }

        /// <summary>
        /// Runs one piece of work in the main thread's own context, as the phone does: what it
        /// awaits comes back to this queue, not to a context the pumping thread had of its own
        /// (a test runner's, which would wait for it after the test).
        /// </summary>
        private void Execute(Action action)
        {
            var caller = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"phone: unhandled exception on the main thread: {e.GetType().Name}: {e.Message}");
            }
            finally
            {
                SetSynchronizationContext(caller);
            }
        }
    }

    /// <summary>
    /// The platform services that Xamarin.Forms asks the phone for.
    /// </summary>
    public class PhonePlatformServices : IPlatformServices
    {
        private readonly MainThread _main;

        public PhonePlatformServices(MainThread main)
        {
            _main = main;
        }

        public bool IsInvokeRequired => !_main.IsCurrent;

        public string RuntimePlatform => "Phone";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _main.Post(action);

        public Ticker CreateTicker() => new PhoneTicker(_main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var text = new StringBuilder();
                foreach (var b in hash)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        /// <summary>
        /// The phone's text sizes in points.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 28;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Header: return 14;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();

        public void OpenUriAction(Uri uri) => Console.WriteLine($"phone: opens {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _main.Post(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// Text is measured as a phone would lay it out: 8 points a character, one line high.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? string.Empty;
            var size = new Size(Math.Min(widthConstraint, Math.Max(40, text.Length * 8)), 20);
            return new SizeRequest(size, size);
        }
    }

    /// <summary>
    /// Animation frames at 60 a second, delivered on the main thread.
    /// </summary>
    public class PhoneTicker : Ticker
    {
        private readonly MainThread _main;
        private Timer _timer;

        public PhoneTicker(MainThread main)
        {
            _main = main;
        }

        protected override void EnableTimer()
        {
            _timer = new Timer(_ => _main.Post(() => SendSignals(-1)), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>
    /// The application's private storage: a folder of this machine.
    /// </summary>
    public class PhoneStorage : IIsolatedStorageFile
    {
        public static string Root { get; set; } = Path.Combine(Path.GetTempPath(), "phone-storage");

        private static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Root);
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>
    /// The system's resource dictionary (the built-in styles), empty on this phone.
    /// </summary>
    public class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(750, 1334);
        public override Size ScaledScreenSize => new Size(375, 667);
        public override double ScalingFactor => 2;
    }

    /// <summary>
    /// Sets Xamarin.Forms up on this phone.
    /// </summary>
    public static class PhoneForms
    {
        public static MainThread Init()
        {
            var main = new MainThread();
            main.Attach();
            // A phone starts the app in a process of its own, so no app started before (in the same
            // test process) still hears the messages.
            GalaSoft.MvvmLight.Messaging.Messenger.Reset();
            Device.PlatformServices = new PhonePlatformServices(main);
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            return main;
        }
    }
}
