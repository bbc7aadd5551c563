/*
 * Implements IList<T> over an inner List<T>. Reads at or past the end return a fixed default value
 * instead of throwing, and writes past the end grow the list by padding with that default. Every
 * other member passes straight through to the inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class ListWithDefault<T> : IList<T>
    {
        List<T> _internal = new List<T>();
        /// <summary>
        /// Stays default(T) unless the second constructor replaces it, and it cannot change after
        /// construction.
        /// </summary>
        readonly T _defaultValue = default(T);

        /// <summary>
        /// Reads past the end give default(T).
        /// </summary>
        public ListWithDefault()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListWithDefault(T defaultValue) : base()
        {
            _defaultValue = defaultValue; 
        }
        
        public T this[int index]
        {
            get
            {
                // With Count 3, reading index 5 returns the default and leaves Count at 3; a
                // negative index goes to the inner list and throws ArgumentOutOfRangeException.
                return index < _internal.Count ? _internal[index] : _defaultValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Pads until the index exists; with Count 2, setting index 4 adds defaults at 2, 3
                // and 4 and then overwrites index 4, leaving Count 5.
                while (index >= _internal.Count)
                {
                    _internal.Add(_defaultValue);
                }
                _internal[index] = value;
            }
        }

        /// <summary>
        /// Counts only stored items, so indexes past the end that read as the default are not
        /// included here, nor in enumeration, IndexOf or Contains.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _internal.Count; }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IList<T>)_internal).IsReadOnly; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(T item)
        {
            _internal.Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            _internal.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(T[] array, int arrayIndex)
        {
            _internal.CopyTo(array, arrayIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, T item)
        {
            _internal.Insert(index, item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            _internal.RemoveAt(index);
        }

        public int IndexOf(T item)
        {
            return _internal.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return _internal.Contains(item);
        }

        public bool Remove(T item)
        {
            return _internal.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _internal.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }//END CLASS DEFINITION ListWithDefault
}
