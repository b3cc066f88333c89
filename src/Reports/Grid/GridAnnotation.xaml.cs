using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORRIRIA.Properties;

namespace LORRIRIA.Reports.Grid
{
    /// <summary>
    /// Interaction logic for GridAnnotation.xaml
    /// </summary>
    public partial class GridAnnotation : UserControl
    {
        /// <summary>
        /// Handles the Click event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Ask the user if they realy want to delete the annotation.
            MessageBox.Show(LORRIRIA.Properties.Resources.ConfirmDeleteAnnotation, LORRIRIA.Properties.Resources.DeleteAnnotation, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
        }

        /// <summary>
        /// Handles the MouseDown event of the ExpandedGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void ExpandedGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
