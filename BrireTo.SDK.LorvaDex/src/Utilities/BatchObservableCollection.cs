using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System;

namespace BrireTo.SDK.LorvaDex.Utilities
{
    /// <summary>
    /// Class BatchCollectionUpdateEventArgs.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="System.EventArgs"/>
    public class BatchCollectionUpdateEventArgs<T> : EventArgs
    {
        /// <summary>
        /// The removed
        /// </summary>
        private IReadOnlyList<T> _removed;
        /// <summary>
        /// The added
        /// </summary>
        private IReadOnlyList<T> _added;

        /// <summary>
        /// Gets the removed.
        /// </summary>
        /// <value>The removed.</value>
        public IReadOnlyList<T> Removed
        {
            // Removed is write-only through this property, so handlers cannot read it back through
            // this member.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Gets the added.
        /// </summary>
        /// <value>The added.</value>
        public IReadOnlyList<T> Added
        {
            // Added is write-only through this property, in the same way as Removed.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }
    }

   
    /// <summary>
    /// Class BatchObservableCollection.
    /// Implements the <see cref="System.Collections.ObjectModel.Collection{T}" />
    /// Implements the <see cref="System.Collections.Specialized.INotifyCollectionChanged" />
    /// Implements the <see cref="System.ComponentModel.INotifyPropertyChanged" />
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="System.Collections.ObjectModel.Collection{T}" />
    /// <seealso cref="System.Collections.Specialized.INotifyCollectionChanged" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public class BatchObservableCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when [batch collection changed].
        /// </summary>
        public event NotifyBatchCollectionChangedEventHandler<T> BatchCollectionChanged;
        /// <summary>
        /// Occurs when [collection changed].
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The added
        /// </summary>
        private List<T> _added;
        /// <summary>
        /// The removed
        /// </summary>
        private List<T> _removed;
        /// <summary>
        /// The batch
        /// </summary>
        private bool _batch;
        /// <summary>
        /// The synchronize lock
        /// </summary>
        private object _syncLock;
        /// <summary>
        /// The suspended
        /// </summary>
        private bool _suspended;

        /// <summary>
        /// BatchGate - utility class for BatchObservableCollection that allows you to add items in a more performant manner
        /// </summary>
        private class BatchGate : IDisposable
        {
            /// <summary>
            /// The parent
            /// </summary>
            private BatchObservableCollection<T> _parent;
            /// <summary>
            /// Initializes a new instance of the <see cref="BatchObservableCollection{T}.BatchGate"/> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public BatchGate(BatchObservableCollection<T> parent)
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

        /// <summary>
        /// SuspendGate - utility class for BatchObservableCollection that allows you to not notify for changes
        /// </summary>
        private class SuspendGate : IDisposable
        {
            /// <summary>
            /// The parent
            /// </summary>
            private BatchObservableCollection<T> _parent;

            /// <summary>
            /// Initializes a new instance of the <see cref="BatchObservableCollection{T}.SuspendGate"/> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public SuspendGate(BatchObservableCollection<T> parent)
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

        /// <summary>
        /// BatchTimerGate - utility class for BatchObservableCollection that waits [milliseconds] before dumping the events.
        /// </summary>
        private class BatchTimerGate
        {
            /// <summary>
            /// The parent
            /// </summary>
            private BatchObservableCollection<T> _parent;

            /// <summary>
            /// Initializes a new instance of the <see cref="BatchObservableCollection{T}.BatchTimerGate"/> class.
            /// </summary>
            /// <param name="parent">The parent.</param>
            /// <param name="milliseconds">The milliseconds.</param>
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public BatchTimerGate(BatchObservableCollection<T> parent, int milliseconds)
            {
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="BatchObservableCollection{T}"/> is suspended.
        /// </summary>
        /// <value><c>true</c> if suspended; otherwise, <c>false</c>.</value>
        public bool Suspended
        {
            // Suspended has only a public setter, so outside code can switch suspension on or off
            // but cannot read the current state through this property.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Gets a value indicating whether this <see cref="BatchObservableCollection{T}"/> is batch.
        /// </summary>
        /// <value><c>true</c> if batch; otherwise, <c>false</c>.</value>
        public bool Batch
        {
            // Batch returns the backing field directly, so it reflects the latest value set
            // internally with no extra check.
            get { return _batch; }
            // The setter is private, so only the collection itself, including its nested gate
            // classes, can enter or leave batch mode.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private set { }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchObservableCollection{T}"/> class.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public BatchObservableCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchObservableCollection{T}"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public BatchObservableCollection(IEnumerable<T> items)
        {
        }

        /// <summary>
        /// Inserts an item into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item" /> should be inserted.</param>
        /// <param name="item">The object to insert.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index;Has to between 0 and Count</exception>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void InsertItem(int index, T item)
        {
        }

        /// <summary>
        /// Handles the PropertyChanged event of the NPC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Npc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void AddRange(IEnumerable<T> items)
        {
        }

        /// <summary>
        /// Removes the range.
        /// </summary>
        /// <param name="items">The items.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void RemoveRange(IEnumerable<T> items)
        {
        }

        /// <summary>
        /// Removes the item at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index;Has to be between 0 and Count</exception>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void RemoveItem(int index)
        {
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void ClearItems()
        {
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="item">The new value for the element at the specified index.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">index;Has to be between 0 and Count</exception>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void SetItem(int index, T item)
        {
        }

        /// <summary>
        /// Notifies the of changes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void NotifyOfChanges()
        {
        }
    }
}
