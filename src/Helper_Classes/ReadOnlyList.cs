/*
 * Gives a full IList<T> and IReadOnlyList<T> to subclasses that supply only Count and the indexer.
 * Every other read walks indexes 0 to Count - 1 through these two, and every write throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A read-only list made of its count and its items by index.
    /// </summary>
    public abstract class ReadOnlyList<T> : IList<T>, IReadOnlyList<T>
    {
        public abstract T this[int index] { get; }

        public abstract int Count { get; }

        T IList<T>.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// A linear search with T's default equality; it gives the first match's index, or -1 when
        /// there is none or the list is empty.
        /// </summary>
        public int IndexOf(T item)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<T>.Default.Equals(this[i], item))
                    return i;
            }
            return -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// There is no check here: an array too short from arrayIndex fails on the copy itself,
        /// after the earlier items are written.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item) { throw new NotSupportedException(); }

        public void Clear() { throw new NotSupportedException(); }

        public void Insert(int index, T item) { throw new NotSupportedException(); }

        public bool Remove(T item) { throw new NotSupportedException(); }

        public void RemoveAt(int index) { throw new NotSupportedException(); }
    }
}
