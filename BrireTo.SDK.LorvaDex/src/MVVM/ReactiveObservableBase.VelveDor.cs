using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.MVVM
{
    public abstract partial class ReactiveObservableBase
    {
        private int _blockCount;

        /// <summary>
        /// How many <see cref="BlockCount"/> scopes are open.
        /// </summary>
        public int BlockCounter => Volatile.Read(ref _blockCount);

        /// <summary>
        /// True while any <see cref="BlockCount"/> scope is open.
        /// </summary>
        public bool IsBlocked => BlockCounter > 0;

        /// <summary>
        /// Sets the field and raises the change of the calling property when the value differs;
        /// true when it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            IReactiveObjectExtensions.RaisePropertyChanging(this, propertyName);
            field = value;
            IReactiveObjectExtensions.RaisePropertyChanged(this, propertyName);
            return true;
        }

        /// <summary>
        /// Raises the coming change of the calling property.
        /// </summary>
        protected void OnPropertyChanging([CallerMemberName] string propertyName = null) =>
            IReactiveObjectExtensions.RaisePropertyChanging(this, propertyName);

        /// <summary>
        /// Raises the change of the calling property.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            IReactiveObjectExtensions.RaisePropertyChanged(this, propertyName);

        /// <summary>
        /// Opens a scope that counts as blocking (see <see cref="IsBlocked"/>) until it is disposed;
        /// <see cref="BlockCounter"/> and <see cref="IsBlocked"/> are raised when it opens and closes.
        /// </summary>
        protected IDisposable BlockCount()
        {
            Interlocked.Increment(ref _blockCount);
            RaiseBlockChanged();
            return new BlockScope(this);
        }

        private void RaiseBlockChanged()
        {
            IReactiveObjectExtensions.RaisePropertyChanged(this, nameof(BlockCounter));
            IReactiveObjectExtensions.RaisePropertyChanged(this, nameof(IsBlocked));
        }

        private sealed class BlockScope : IDisposable
        {
            private ReactiveObservableBase _owner;

            public BlockScope(ReactiveObservableBase owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                var owner = Interlocked.Exchange(ref _owner, null);
                if (owner == null)
                {
                    return;
                }

                Interlocked.Decrement(ref owner._blockCount);
                owner.RaiseBlockChanged();
            }
        }
    }
}
