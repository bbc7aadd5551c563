/*
 * Pauses the caller for a number of milliseconds through the ITimer registered in Splat's locator,
 * which waits on the delay while pumping.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using BrireTo.SDK.LorvaDex.Interface;
    using Splat;
    using System;
    using System.Reactive.Linq;
    using System.Reactive.Threading.Tasks;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    public static class Doze
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Delay(int timeMs)
        {
            // The emitted value is unused and only the delay counts; Delay(250) gives a task that
            // completes about 250 ms later.
            Task task = Observable.Return<int>(timeMs).Delay(TimeSpan.FromMilliseconds(timeMs)).ToTask();
            Locator.Current.GetService<ITimer>().WaitTaskWhilePumping(task);
        }
    }
}
