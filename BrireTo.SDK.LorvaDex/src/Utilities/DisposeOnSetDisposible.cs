/*
 * Holds one disposable element and disposes it when the holder is disposed. The Element setter
 * only replaces the reference and leaves any earlier element undisposed.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Runtime.CompilerServices;

    public class DisposeOnSetDisposible<T> : IDisposable where T : IDisposable
    {
        private T _element;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisposeOnSetDisposible()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Does nothing while no element is set. The field is not cleared afterwards, so a
            // second Dispose disposes the element again.
            if (this._element != null)
            {
                this._element.Dispose();
            }
        }

        public T Element
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this._element = value;
        }
    }
}
