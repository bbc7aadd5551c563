/*
 * A disposable lock handle whose Acquired flag tells whether the lock was taken.
 */
using System;
using System.Runtime.CompilerServices;
namespace BrireTo.SDK.LorvaDex.Utilities {
    public interface ILock:IDisposable {
        bool Acquired { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
