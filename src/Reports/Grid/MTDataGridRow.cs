using System.Windows.Controls;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// A row of the grid report's data grid, beside its cells (<see cref="MTDataGridCell"/>).
    /// </summary>
    public class MTDataGridRow : DataGridRow
    {
    }
}
