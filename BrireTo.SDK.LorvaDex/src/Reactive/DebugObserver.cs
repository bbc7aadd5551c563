/*
 * Generic Rx observer that can be subscribed to any IObservable<T>; it is built from a name, a
 * show-debug flag and a class-and-key string. Its ShowDebug and ClassAndKey properties are
 * get-only, so only a constructor can set them.
 */
using System;
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.Reactive
{
    public class DebugObserver<T> : IObserver<T>
    {
        private readonly string _name;

        public bool ShowDebug
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
        }

        private readonly bool _hasKey;
        private readonly string _keyName;

        public string ClassAndKey
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DebugObserver(string name, bool showDebug, string classAndKey)
        { 
            { }
        }

        /// <summary>
        /// Receives each value in turn. Under the Rx contract, no OnNext follows a call to OnError
        /// or OnCompleted, and at most one of those two arrives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnNext(T value)
        { 
            { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnError(Exception ex)
        { 
            { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnCompleted()
        { 
            { }
        }
    }
}
