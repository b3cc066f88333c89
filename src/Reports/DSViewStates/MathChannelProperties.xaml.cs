/*
 * Code-behind for a properties window whose button handler simply closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// Interaction logic for MathChannelProperties.xaml
    /// </summary>
    public partial class MathChannelProperties : Window
    {
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
