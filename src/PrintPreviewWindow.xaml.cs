using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

using LORRIRIA.Printing;
using System.Windows.Controls;

namespace LORRIRIA
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public partial class PrintPreviewWindow : Window
    {
        #region Private Members

        private PrintPreviewViewModel _model;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPreviewWindow"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public PrintPreviewWindow(PrintPreviewViewModel model)
        {
            // InitializeComponent comes first so the XAML viewer exists before the data context is
            // set.
            InitializeComponent();
            _model = model;
            // Bindings in the window resolve against the model passed in.
            DataContext = _model;
        }

        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Closes the window that handles the Close command, so ApplicationCommands.Close from
        /// inside the viewer closes the preview.
        /// </summary>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ((Window)sender).Close();
        }

        #endregion Private Methods
    }
}
