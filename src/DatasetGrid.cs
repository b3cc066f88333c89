using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Data.Entity;
using System.Windows.Controls;
using System.Windows.Data;

namespace LORRIRIA
{
    public partial class DatasetGrid
    {
        /// <summary>
        /// Both handlers are attached here so a saved layout is applied on load and every later
        /// layout change is captured.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            this.Loaded += this.DatasetGrid_Loaded;
            this.grid.ColumnInfoChanged += grid_ColumnInfoChanged;
            base.OnInitialized(e);
        }

        private void grid_ColumnInfoChanged(object sender, EventArgs e)
        {
            // Stores the layout on every change so the next load restores it.
            Preferences.DatasetGridColumnInfo = this.grid.ColumnInfo;
        }

        void DatasetGrid_Loaded(object sender, RoutedEventArgs e)
        {
            var columnInfo = Preferences.DatasetGridColumnInfo;

            // A stored layout wins. Only when none is stored does the grid fall back to
            // newest-first.
            if (columnInfo.Count > 0)
            {
                this.grid.ColumnInfo = columnInfo;
            }
            else
            {
                // Sorting works through the source's default view, so skip it when no view exists,
                // such as when no items source is set yet.
                if (System.Windows.Data.CollectionViewSource.GetDefaultView(this.grid.ItemsSource) != null)
                {
                    this.grid.Items.SortDescriptions.Clear();
                    this.grid.Items.SortDescriptions.Add(new SortDescription("DownloadTime", ListSortDirection.Descending));
                }
            }
        }

        private void DataGridRow_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Main scrollviewer is screwing up requestbringintoview behavior, when loading a grid.  
            // Ignoring the event when left button is pressed works, except when the user is pressing the
            // left arrow button on the keyboard.  Otherwise checking for IsMouseOver also works, but does not
            // bring a selected row into view when the user clicks the header to re-sort the grid.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                // Handled here, the row is not scrolled into view, so it stays under the pointer
                // while clicked.
                e.Handled = true;
            }
        }
    }
}
