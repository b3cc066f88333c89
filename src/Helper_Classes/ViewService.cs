using System.Windows;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// The window a view model is shown in, through which it shows its dialogs.
    /// </summary>
    public class ViewService
    {
        private readonly Window _window;

        public ViewService(Window window)
        {
            _window = window;
        }

        /// <summary>Shows the dialog over this window and gives how it was closed.</summary>
        public bool? ShowDialog(Window dialog)
        {
            dialog.Owner = _window;
            return dialog.ShowDialog();
        }

        /// <summary>Closes this window as a dialog with the result given.</summary>
        public void Close(bool? dialogResult)
        {
            _window.DialogResult = dialogResult;
        }
    }
}
