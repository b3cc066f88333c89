/*
 * Handles user actions on the statistics grid. A click on the add-column header opens a modal
 * item-management dialog, unless the report is locked or read-only. Column reordering always
 * pushes the add column back to the last position. Row copying strips the add column's cell and
 * the cells of hidden rows from the clipboard. A mouse wheel over the scroll viewer scrolls it
 * vertically.
 */
using VelleNix.Units;
using VelleNix.Utilities;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LORRIRIA.Reports.Grid
{
	public partial class StatisticsWindow : UserControl
	{
        #region event handlers

        private void columnHeader_Click(object sender, RoutedEventArgs e)
        {
            MTReport report = DataContext as MTReport;
            // If the DataContext is not an MTReport, the lock check is skipped and the click is
            // still handled.
            if (report != null && (report.IsLocked || report.IsReadOnly))
            {
                return;
            }

            //check if header is our "add" column header
            DataGridColumnHeader columnHeader = sender as DataGridColumnHeader;

            // The header is identified by reference equality between its content and the add
            // column's header object.
            if (columnHeader != null && columnHeader.Content == colAdd.Header)
            {
                //set the data context and owner and show our window
                ItemManagementDialog itemManDialog = new ItemManagementDialog();
                StatisticsManagementVM viewModel = new StatisticsManagementVM(this.DataContext as MTStatisticsView);
                // AddOnLoad is set before the dialog opens so the view model sees it when the
                // dialog loads.
                viewModel.AddOnLoad = true;

                itemManDialog.DataContext = viewModel;
                itemManDialog.Owner = Application.Current.MainWindow;
                // ShowDialog blocks until the dialog closes.
                itemManDialog.ShowDialog();

                //set handled to true so sort does not occur
                e.Handled = true;
            }
        }

        private void StatGrid_ColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            // For example, with 5 columns the add column belongs at index 4. If a drag puts it at
            // index 2, it is moved back to 4.
            if (colAdd.DisplayIndex != StatGrid.Columns.Count - 1)
            {
                colAdd.DisplayIndex = StatGrid.Columns.Count - 1;
            }
        }


        private void StatGrid_CopyingRowClipboardContent(object sender, DataGridRowClipboardEventArgs e)
        {
            //remove "add column" from clipboard content
            if (e.ClipboardRowContent.Count > 0)
            {
                var cellContent = e.ClipboardRowContent.FirstOrDefault(c => c.Column.Equals(colAdd));
                e.ClipboardRowContent.Remove(cellContent);
            }

            //remove hidden rows from clipboard content
            foreach (DataGridClipboardCellContent cell in e.ClipboardRowContent.ToArray())
            {
                var statRow = cell.Item as StatisticsGridRow;
                // A row whose view is hidden loses all of its cells, so it contributes nothing to
                // the copy.
                if (statRow != null && !statRow.View.ViewState.Visible)
                {
                    e.ClipboardRowContent.Remove(cell);
                }
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;

            if (scrollViewer == null)
            {
                return;
            }

            // A positive Delta, from wheeling up, lowers the offset. For example, Delta 120 at
            // offset 300 gives 180.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            // Marking the event handled keeps inner controls from also handling the same wheel
            // movement.
            e.Handled = true;
        }

        #endregion event handlers
    }
}
