using System.Windows;
using System.Windows.Controls.Primitives;
using LORRIRIA.Reports.Grid;

/// <summary>
/// Cells presenter that creates MTDataGridCell containers.
/// </summary>
internal sealed class CellsPresenter : DataGridCellsPresenter
{
    protected override DependencyObject GetContainerForItemOverride()
    {
        // Every cell in rows using this presenter is created as an MTDataGridCell.
        return new MTDataGridCell();
    }
}
