using System;
using System.Collections.Generic;
using System.Linq;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// The value a set of values share: the value when they are all equal, null otherwise.
    /// </summary>
    public class Comparer<T> where T : struct
    {
        public T? Value { get; private set; }

        /// <summary>
        /// Takes the values' shared value; true when it changed.
        /// </summary>
        public bool Recalculate(IEnumerable<T> values)
        {
            List<T> distinct = values.Distinct().ToList();
            T? value = distinct.Count == 1 ? distinct[0] : (T?)null;
            if (Nullable.Equals(value, Value))
                return false;
            Value = value;
            return true;
        }
    }

    /// <summary>
    /// The object a set of objects share: the object when they are all equal, null otherwise.
    /// </summary>
    public class TypeComparer<T> where T : class
    {
        public T Value { get; private set; }

        /// <summary>
        /// Takes the objects' shared object; true when it changed.
        /// </summary>
        public bool Recalculate(IEnumerable<T> values)
        {
            List<T> distinct = values.Distinct().ToList();
            T value = distinct.Count == 1 ? distinct[0] : null;
            if (Equals(value, Value))
                return false;
            Value = value;
            return true;
        }
    }
}
