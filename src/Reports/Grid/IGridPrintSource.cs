using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// What a grid printout shows: its columns, the columns repeated on every page, and its rows.
    /// </summary>
    public interface IGridPrintSource<T>
    {
        ReadOnlyCollection<PropertyDescription> Properties { get; }

        ReadOnlyCollection<PropertyDescription> ReoccurringProperties { get; }

        IList<T> DataObject { get; }
    }
}
