using System;
using System.Collections.Generic;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// A row of readings of the grid report: the value of each of its channels at a time, empty
    /// where a channel has no reading then.
    /// </summary>
    public class MTGridReadingRow : MTGridRow
    {
        public MTGridReadingRow(DateTime time, IList<string> values)
        {
            Time = time;
            Values = values;
        }

        public IList<string> Values { get; }
    }
}
