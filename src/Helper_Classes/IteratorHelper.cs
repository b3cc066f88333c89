using System;
using System.Collections.Generic;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A read-only list as long as a given length, whose items are the values kept by index, or the
    /// default where none is kept.
    /// </summary>
    public class IteratorHelper<T> : ReadOnlyList<T>
    {
        private readonly IDictionary<int, T> _values;
        private readonly Func<int> _length;

        public IteratorHelper(IDictionary<int, T> values, Func<int> length)
        {
            _values = values;
            _length = length;
        }

        public override T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return _values.TryGetValue(index, out T value) ? value : default(T);
            }
        }

        public override int Count
        {
            get { return _length(); }
        }
    }
}
