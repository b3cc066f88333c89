using System.Collections.Generic;
using System.Windows;
using MTControls;

namespace LORRIRIA
{
    /// <summary>
    /// Asks whether to save the changed reports, and for each whether to the database or a file.
    /// Save and Don't save close it with true; Cancel with false.
    /// </summary>
    public partial class SaveReportsDialog : IconlessWindow
    {
        public SaveReportsDialog(IEnumerable<SaveItem> items)
        {
            InitializeComponent();
            lstReports.ItemsSource = items;
        }

        /// <summary>Whether the user chose to save the reports.</summary>
        public bool SaveChosen { get; private set; }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveChosen = true;
            DialogResult = true;
        }

        private void DontSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
