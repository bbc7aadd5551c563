using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Allows the ability to obtain a lock on critical shared resource within or between processes, like the dosimetry service or printer
    /// This object is IDisposable, using() {} paradigm will ensure the resource is freed
    /// </summary>
    public class SingleAccessResource:IDisposable
    {
        /// <summary>
        /// Static, so all instances share it. It is set once in the static constructor.
        /// </summary>
        private static string DefaultResourceId;
        /// <summary>
        /// A Mutex can be named and then seen across processes, which is what makes the lock work
        /// between processes as well as within one.
        /// </summary>
        private Mutex _mutex;

        /// <summary>
        /// Releasing a Mutex the current thread does not own throws, so the lock must be released
        /// only when this flag shows it was acquired.
        /// </summary>
        private bool _hasHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleAccessResource()
        {
        }

        /// <summary>
        /// timeOut is passed to the wait in milliseconds. If the wait times out, the resource is
        /// not owned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleAccessResource(int timeOut)
        {
        }

        /// <summary>
        /// Instances that share a resourceId share one lock. Different ids lock independently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleAccessResource(int timeOut, string resourceId)
        {
        }

        private bool isDisposed;

        /// <summary>
        /// Not virtual, so derived classes cannot hook into cleanup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Dispose(bool disposing)
        {
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SingleAccessResource()
        {
        }
    }
}
