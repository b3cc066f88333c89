using System;
using System.Collections.Generic;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A window [Start, End) over a list, read as a list of its own: item 0 is the list's item
    /// Start.
    /// </summary>
    public class FakeList<T> : ReadOnlyList<T>
    {
        private readonly IList<T> _source;

        public FakeList(IList<T> source)
        {
            _source = source ?? throw new ArgumentNullException(nameof(source));
            End = source.Count;
        }

        /// <summary>The first item of the list in the window.</summary>
        public int Start { get; set; }

        /// <summary>The item of the list just after the window.</summary>
        public int End { get; set; }

        public override int Count
        {
            get { return Math.Max(0, End - Start); }
        }

        public override T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return _source[Start + index];
            }
        }
    }
}
