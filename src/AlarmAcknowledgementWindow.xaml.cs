/*
 * The OK handler sets DialogResult to true, which closes the dialog shown with ShowDialog and
 * reports acceptance to the caller.
 */
using System.Windows;

namespace LORRIRIA
{
    /// <summary>
    /// Ack UI
    /// </summary>
    public partial class AlarmAcknowledgementWindow : MTControls.IconlessWindow
    {

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
