using System;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class BatchJsonObject.
    /// </summary>
    /// <seealso cref="Newtonsoft.Json.Linq.JObject" />
    /// <seealso cref="System.IDisposable" />
    public class BatchJsonObject : JObject, IDisposable
    {
        /// <summary>
        /// The changed
        /// </summary>
        private bool changed;

        /// <summary>
        /// Occurs when [supressable changed].
        /// </summary>
        public event System.EventHandler SupressableChanged;
        /// <summary>
        /// To detect redundant calls
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchJsonObject"/> class.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public BatchJsonObject()
        {
        }

        /// <summary>
        /// Handles the CollectionChanged event of the JSupressableContainer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void JSupressableContainer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Broadcasts the changed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void BroadcastChanged()
        {
        }

        // This code added to correctly implement the disposable pattern.
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
    }
}
