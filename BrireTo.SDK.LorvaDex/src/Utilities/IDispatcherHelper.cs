using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities {
    /// <summary>
    /// Check variants differ from the Begin variants only by name here; the Begin ones return a
    /// Task to await.
    /// </summary>
    public interface IDispatcherHelper {
        [MethodImpl(MethodImplOptions.NoInlining)] Task BeginInvokeOnUi(Action action);
        [MethodImpl(MethodImplOptions.NoInlining)] Task<T> BeginInvokeOnUi<T>(Func<T> function);
        [MethodImpl(MethodImplOptions.NoInlining)] Task CheckBeginInvokeOnUi(Action action);
        [MethodImpl(MethodImplOptions.NoInlining)] Task<T> CheckBeginInvokeOnUi<T>(Func<T> function);
        /// <summary>
        /// Synchronous variants block the caller until the action returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void CheckInvokeOnUi(Action action);
        [MethodImpl(MethodImplOptions.NoInlining)] T CheckInvokeOnUi<T>(Func<T> function);

        /// <summary>
        /// Queues the action on the main (UI) thread; the task completes when it has run.
        /// </summary>
        Task BeginInvokeOnMainThread(Action action) => BeginInvokeOnUi(action);

        /// <summary>
        /// Queues an async action on the main (UI) thread; the task completes when the action's
        /// own task does.
        /// </summary>
        Task BeginInvokeOnMainThread(Func<Task> action) => BeginInvokeOnUi(action).Unwrap();
    }
}
