/*
 * Runs delegates on the synchronization context captured at construction and reports their outcome
 * either as tasks or as direct return values. The Begin methods post the work unless there is no
 * context, while the Check methods run it inline when the caller is already on the context and
 * otherwise post or send it. Exceptions thrown by the work come back through the task or are
 * rethrown to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// Runs work on the synchronization context that was current when the helper was made (the UI
    /// thread's, when made there); with no such context the work runs on the calling thread.
    /// </summary>
    public class ContextDispatcherHelper : IDispatcherHelper
    {
        private readonly SynchronizationContext _context;

        public ContextDispatcherHelper()
            : this(SynchronizationContext.Current)
        {
        }

        public ContextDispatcherHelper(SynchronizationContext context)
        {
            _context = context;
        }

        /// <summary>
        /// With no captured context every thread counts as being on it, so the Check methods run
        /// the work inline.
        /// </summary>
        private bool OnContext => _context == null || SynchronizationContext.Current == _context;

        /// <summary>
        /// The Action overloads wrap the action in a Func returning true, so one generic path
        /// handles both kinds of work.
        /// </summary>
        public Task BeginInvokeOnUi(Action action) => BeginInvokeOnUi(() =>
        {
            action();
            return true;
        });

        public Task<T> BeginInvokeOnUi<T>(Func<T> function)
        {
            if (function == null)
            {
                throw new ArgumentNullException(nameof(function));
            }

            if (_context == null)
            {
                try
                {
                    return Task.FromResult(function());
                }
                catch (Exception ex)
                {
                    return Task.FromException<T>(ex);
                }
            }

            // Continuations are run asynchronously so that code awaiting the task does not resume
            // inside the posted callback on the context.
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            _context.Post(_ =>
            {
                try
                {
                    done.SetResult(function());
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            return done.Task;
        }

        public Task CheckBeginInvokeOnUi(Action action) => CheckBeginInvokeOnUi(() =>
        {
            action();
            return true;
        });

        public Task<T> CheckBeginInvokeOnUi<T>(Func<T> function)
        {
            // Off the context the work is posted, so the returned task completes only once the
            // context runs it.
            if (!OnContext)
            {
                return BeginInvokeOnUi(function);
            }

            try
            {
                return Task.FromResult(function());
            }
            catch (Exception ex)
            {
                return Task.FromException<T>(ex);
            }
        }

        public void CheckInvokeOnUi(Action action) => CheckInvokeOnUi(() =>
        {
            action();
            return true;
        });

        public T CheckInvokeOnUi<T>(Func<T> function)
        {
            if (OnContext)
            {
                return function();
            }

            T result = default;
            Exception error = null;
            // Send blocks until the context has run the work; an exception from the work is
            // captured there and rethrown on the calling thread.
            _context.Send(_ =>
            {
                try
                {
                    result = function();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }, null);
            if (error != null)
            {
                throw error;
            }
            return result;
        }
    }
}
