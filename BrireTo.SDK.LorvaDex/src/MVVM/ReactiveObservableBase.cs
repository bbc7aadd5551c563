/*
 * Abstract base for reactive view models built on ReactiveUI's ReactiveObject. Each instance owns
 * a ViewModelActivator for activation support and can be given an MVVM Light IMessenger through
 * its second constructor. Cleanup, Broadcast and Dispose(bool) are virtual members for subclasses
 * to override.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using ReactiveUI;

namespace BrireTo.SDK.LorvaDex.MVVM
{
    [DataContract]
    public abstract partial class ReactiveObservableBase : ReactiveObject, IActivatableReactiveObject, ICleanup, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ReactiveObservableBase()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ReactiveObservableBase(IMessenger messenger)
        {
            // The messenger is kept in a private field; the parameterless constructor leaves that
            // field null.
            _messengerInstance = messenger;
        }

        private readonly ViewModelActivator _activator;

        /// <summary>
        /// The initializer creates one activator per instance, and because the property is get-only
        /// it cannot be replaced afterwards.
        /// </summary>
        [IgnoreDataMember]
        public ViewModelActivator Activator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        } = new ViewModelActivator();

        [IgnoreDataMember]
        private IMessenger _messengerInstance;

        [IgnoreDataMember]
        protected IMessenger MessengerInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        private bool _isDisposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Cleanup()
        { 
        }

        /// <summary>
        /// Virtual and generic in the value type, so one override serves properties of every type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Broadcast<T>(T oldValue, T newValue, string propertyName)
        { 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        { 
            { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        { 
            { }
        }
    }
}
