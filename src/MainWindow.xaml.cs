using System.Windows;

namespace LORRIRIA
{
    /// <summary>
    /// The program's main window.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
