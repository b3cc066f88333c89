// Stand-in for MTCommon.Range (the maker's shared library, not available): a closed range of
// values.
using System;

namespace MTCommon
{
    [Serializable]
    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; }

        public double Maximum { get; }

        /// <summary>The span from the minimum to the maximum.</summary>
        public double ValRange
        {
            get { return Maximum - Minimum; }
        }
    }
}
