/*
 * Hides the alarm log window rather than closing it: the close command and the Closing event both
 * save application settings and then hide the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MTControls;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for RealtimeAlarmLogWindow.xaml
    /// </summary>
    public partial class RealtimeAlarmLogWindow : IconlessWindow
    {
        private void CloseCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            ProcessClose();
        }

        /// <summary>
        /// Selects a list item as soon as it gains keyboard focus.
        /// </summary>
        protected void SelectCurrentItem(object sender, KeyboardFocusChangedEventArgs e)
        {
            (sender as ListBoxItem).IsSelected = true;
        }

        private void IconlessWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window instance alive, so Hide leaves it available to show
            // again.
            e.Cancel = true;
            ProcessClose();
        }

        private void ProcessClose()
        {
            Properties.Settings.Default.Save();
            Hide();
        }
    }
}
