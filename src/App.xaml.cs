using System.Windows;

namespace LORRIRIA
{
    /// <summary>
    /// The program: starts and shows the main window.
    /// </summary>
    public partial class App : Application
    {
    }
}
