namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Threading;
    using System.Threading.Tasks;

    using BrireTo.SDK.LorvaDex.Core;

    public static class ObservableExtensions {
        /// <summary>
        /// Polls functionAsync once at once and then once every period, and also whenever
        /// manualSubject fires, passing true for timed calls and false for manual ones.
        /// </summary>
        public static IObservable<T> ToReadyStateObservable<T>(
            this Func<bool, CancellationToken, Task<T>> functionAsync,
            TimeSpan period,
            Subject<bool> manualSubject = null) {
            // Only one call to functionAsync runs at a time; overlapping ticks wait here, or stop
            // if cancelled.
            var semaphore = new SemaphoreSlim(1, 1);

            void time() => manualSubject?.OnNext(false);

            async Task<T> readStateAsync(bool isTimed, CancellationToken ct) {
                await semaphore.WaitAsync(ct).ConfigureAwait(false);
                try {
                    using (var timer = new Timer(_ => time(), null, Timeout.InfiniteTimeSpan, period)) {}
                    return functionAsync != null ? await functionAsync(isTimed, ct).ConfigureAwait(false) : default;
                }
                finally {
                    semaphore.Release();
                }
            }

            // ReSharper disable once SuspiciousTypeConversion.Global
            return manualSubject != null
                       ? Observable.Merge(Observable.Return(default(T)), mergeSource(manualSubject))
                       : mergeSource();

            IObservable<T> mergeSource(Subject<bool> ms = null) {
                // TimeSpan.MaxValue means poll once, with no repeating timer.
                var checkPeriod = period == TimeSpan.MaxValue
                                      ? Observable.Return(true)
                                      : Observable.Return(0L).Concat(Observable.Interval(period)).Select(_ => true);

                var manualSource = ms != null
                                       ? Observable.Merge(checkPeriod, ms.Select(_ => false))
                                       : checkPeriod;

                // Each tick starts its own FromAsync, so results can overlap in time even though
                // the calls are serialized.
                return from isTimed in manualSource
                       from result in Observable.FromAsync(async ct => await readStateAsync(isTimed, ct).ConfigureAwait(false))
                       select result;
            }
        }

        #region Return Asynchronous Observable

        /// <summary>
        /// Takes a task and returns an observable that will return that single task after it is completed. It will
        /// then observe once more to complete the binding. If the task result can be null, then OnNext will not be
        /// called if the task returns null. Only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="TResult">The type of the return value. Really just type "T"</typeparam>
        /// <param name="task">The task that will be represented by the observable.</param>
        public static IObservable<T> ReturnWhenCompleted<T, TResult>(this Task<T> task, Func<T> resultHandler = null) {
            // Runs resultHandler after the task completes, but its return value is ignored and the
            // task's own result is passed on.
            return Observable.FromAsync(() => task).Execute(_ => {
                if (resultHandler != null) {
                    resultHandler();
                }
            });
        }

        /// <summary>
        /// Takes an observable of tasks and returns an observable that will return every completed task of the source observable
        /// when it is completed. If the task result can be null, then OnNext will not be
        /// called if the task returns null. Only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="T">The type of the return value.</typeparam>
        /// <param name="tasks">The tasks that will be represented by the observable.</param>
        public static IObservable<T> ReturnWhenCompleted<T>(this IEnumerable<Task<T>> tasks, Func<Task<T>, T> resultHandler = null) {
            // A null list yields an error on the stream instead of throwing at the call.
            if (tasks == null) {
                return Observable.Throw<T>(new ArgumentNullException());
            }

            // Results come in order of completion, not the list's order.
            return tasks
                  .ToObservable()
                  .SelectMany(task => task.ReturnWhenCompleted<T, T>(
                                  resultHandler != null ? () => resultHandler(task) : (Func<T>)null));
        }
        #endregion // Return Asynchronous Observable

        #region Execute

        /// <summary>
        /// Executes a function to handle an asynchronous response (if existing) and then observes once more to complete the chain. If the result is not null,
        /// then OnNext will be called first, followed by OnCompleted. If the result is null, then only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="T">The return type of the source.</typeparam>
        /// <param name="source">The source observable.</param>
        /// <param name="onNext">The action to run for each value.</param>
        /// <returns>The observable for observation.</returns>
        public static IObservable<Unit> Execute<T>(this IObservable<Unit> source, Action onNext) {
            // onNext runs once per unit from the source.
            return source.Execute(_ => onNext());
        }

        /// <summary>
        /// Executes a function to handle an asynchronous response (if existing) and then observes once more to complete the chain. If the result is not null,
        /// then OnNext will be called first, followed by OnCompleted. If the result is null, then only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="T">The return type of the source.</typeparam>
        /// <param name="source">The source observable.</param>
        /// <param name="onNext">The function to run for each value.</param>
        /// <returns>The observable for observation.</returns>
        public static IObservable<Unit> Execute<T>(this IObservable<Unit> source, Func<Unit> onNext) {
            // onNext is called lazily, once for each unit the source emits.
            return from unit in source
                   let result = onNext()
                   select result;
        }

        /// <summary>
        /// Executes a function then observes once more to complete the chain. If the result is not null, then OnNext will be called first, followed by OnCompleted.
        /// If the result is null, then only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="T">The return type of the source.</typeparam>
        /// <param name="source">The source observable.</param>
        /// <returns>The observable for observation.</returns>
        public static IObservable<T> Execute<T>(this IObservable<T> source) {
            // Passes each value through unchanged.
            return source.Execute(_ => { });
        }

        /// <summary>
        /// Executes a function to handle an asynchronous response (if existing) and then observes once more to complete the chain. If the result is not null,
        /// then OnNext will be called first, followed by OnCompleted. If the result is null, then only OnCompleted will be called.
        /// </summary>
        /// <typeparam name="T">The return type of the source.</typeparam>
        /// <param name="source">The source observable.</param>
        /// <param name="onNext">The action to run for each value.</param>
        /// <returns>The observable for observation.</returns>
        public static IObservable<T> Execute<T>(this IObservable<T> source, Action<T> onNext) {
            // onNext runs for its side effect before each value is passed on.
            return source.Select(result => { onNext(result); return result; });
        }
        #endregion // Execute
    }
}
