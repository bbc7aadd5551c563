using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// A non-reentrant mutex: a caller either skips at once or waits for the current holder,
    /// depending on the rule.
    /// </summary>
    public class SkippingMutex
    {
        object _mutexKey = new object();
        int _waiting = 0;
        Lock _currentLock = null;

        public class Lock : TaskCompletionSource<bool>, ILock
        {
            readonly SkippingMutex _parent;

            public bool Acquired { get; }

            public Lock( SkippingMutex parent )
            {
                _parent = parent;
                Acquired = true;
            }

            public void Dispose()
            {
                _parent.OnLockReleased( this );
                TrySetResult( true );
            }
        }

        public class FailedLock : ILock
        {
            public bool Acquired { get; }

            public void Dispose()
            {
            }
        }

        /// <summary>
        /// If there are no locks held, return an acquired lock, otherwise, perform the waitRule:
        ///    * SkipIfBusy: return a non-acquired lock almost immidiately
        ///    * WaitForAvailable: block until the currently held lock is released, then return an acquired lock
        /// </summary>
        public async Task<ILock> AcquireLockAsync( MutexWaitRule waitRule )
        {
            Lock heldLock;
            lock ( _mutexKey )
            {
                if ( _currentLock == null )
                {
                    // Becomes the holder while still inside the monitor, so two callers can never
                    // both see null and both acquire.
                    var lockResult = _currentLock = new Lock( this );
                    return lockResult;
                }
                else
                {
                    if ( waitRule != MutexWaitRule.Always )
                    {
                        // The returned lock has Acquired false and a Dispose that does nothing, so
                        // callers must check Acquired.
                        return new FailedLock();
                    }

                    _waiting++;
                    heldLock = _currentLock;
                }
            }
            // Several waiters can all resume after the same release; each retakes the monitor and
            // only one finds no holder, the others wait again on the new holder.
            while ( true )
            {
                await heldLock.Task;

                lock( _mutexKey )
                {
                    if ( _currentLock == null )
                    {
                        var result = _currentLock = new Lock( this );
                        return result;
                    }
                    heldLock = _currentLock;
                }
            }
        }

        /// <summary>
        /// Used by Lock when it is Dispose()d
        /// </summary>
        void OnLockReleased( Lock released )
        {
            lock ( _mutexKey )
            {
                // Compared by reference, so a stale lock being disposed does not clear a newer
                // holder.
                if ( _currentLock == released )
                    _currentLock = null;
            }
        }
    }
}
