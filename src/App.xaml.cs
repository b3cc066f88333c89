using System.Windows;
using VelleNix.Communications;

namespace LORRIRIA
{
    /// <summary>
    /// The program: starts looking for loggers and shows the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DeviceRegistry.Start();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            CommManager.StopCOMSearch();
            base.OnExit(e);
        }
    }
}
