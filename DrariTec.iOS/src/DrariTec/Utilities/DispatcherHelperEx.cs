/*
 * Runs delegates on the iOS main thread and returns their outcome to the caller as a Task. A
 * TaskCompletionSource links the two sides: the main-thread callback completes it with the result
 * or the exception.
 */
using System;
using System.Threading.Tasks;
using BrireTo.SDK.LorvaDex.Utilities;
using System.Runtime.CompilerServices;

namespace DrariTec.Utilities
{
	public class DispatcherHelperEx : IDispatcherHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckInvokeOnUi(Action action)
		{
			// Wraps the action in a bool-returning function so it goes through the generic
			// overload below.
			CheckInvokeOnUi<bool>(() => { action(); return true; });
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task<T> CheckInvokeOnUi<T>(Func<T> action)
		{
			var tcs = new TaskCompletionSource<T>();
			Foundation.NSRunLoop.Main.InvokeOnMainThread(() =>
			{
			try {
				tcs.SetResult(action());
			} catch (Exception ex)
				{
					// Moves the exception onto the task, so the caller that awaits it rethrows it
					// instead of the main run loop.
					tcs.SetException(ex);
				}
			}
			);

			return await tcs.Task;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task CheckInvokeOnUi(Func<Task> action)
		{
			var tcs = new TaskCompletionSource<bool>();
			Foundation.NSRunLoop.Main.InvokeOnMainThread(async () =>
			{
				try
				{
					await action();
					// Completes only after the async action has finished, not when the main-thread
					// callback first yields.
					tcs.SetResult(true);
				}
				catch (Exception ex)
				{
					tcs.SetException(ex);
				}
			}
			);

			await tcs.Task;
		}


	}

}
