using System;
using System.Collections;
using System.Collections.Generic;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A read-only list as long as a given length, whose items are the values kept by index, or the
    /// default where none is kept.
    /// </summary>
    public class IteratorHelper<T> : IList<T>
    {
        private readonly IDictionary<int, T> _values;
        private readonly Func<int> _length;

        public IteratorHelper(IDictionary<int, T> values, Func<int> length)
        {
            _values = values;
            _length = length;
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return _values.TryGetValue(index, out T value) ? value : default(T);
            }
            set { throw new NotSupportedException(); }
        }

        public int Count
        {
            get { return _length(); }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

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
