/*
 * Shows the given items in a list that allows one pick or many. It closes with a true result when
 * OK is pressed with something picked, or when an item is double-clicked. Callers then read
 * SelectedItems.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MTControls;

namespace LORRIRIA.Controls
{
    /// <summary>
    /// Lets the user pick items from a list.
    /// </summary>
    public partial class ListSelectionDialog : IconlessWindow
    {
        public ListSelectionDialog(IEnumerable<object> items, string title, bool singleSelection = false)
        {
            InitializeComponent();
            Title = title;
            lstItems.SelectionMode = singleSelection ? SelectionMode.Single : SelectionMode.Extended;
            // A copied list, so later changes to the caller's sequence don't show.
            lstItems.ItemsSource = items.ToList();
        }

        /// <summary>The items picked.</summary>
        public IEnumerable<object> SelectedItems
        {
            get { return lstItems.SelectedItems.Cast<object>(); }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With nothing picked, OK leaves the dialog open.
            if (lstItems.SelectedItems.Count > 0)
                DialogResult = true;
        }

        private void lstItems_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lstItems.SelectedItem != null)
                DialogResult = true;
        }
    }
}
