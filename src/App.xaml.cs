/*
 * Starts the program's services in order: themes, usage statistics, the UI task helper, each saved
 * workflow, the device registry, and the e-mail test timer when auto-testing is on. When security
 * is enabled it then shows a login and shuts down unless the login succeeds. Only then does it
 * open the main window. On exit it stops the COM search and the statistics.
 */
using System.Windows;
using ActiproSoftware.Windows.Themes;
using LORRIRIA.Email;
using LORRIRIA.Security;
using LORRIRIA.UsageStatistics;
using VelleNix.Communications;

namespace LORRIRIA
{
    /// <summary>
    /// The program: starts looking for loggers, has the user log in when security is on, and
    /// shows the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog());
            StatisticsManager.Start();
            Helper_Classes.UITaskFactoryHelper.Start();
            foreach (Workflows.WorkFlow workflow in Preferences.Workflows)
                workflow.Start();
            DeviceRegistry.Start();
            if (Preferences.EmailTestSettings.IsAutoTestEnabled)
                EmailSettingsTestTimer.Start();

            if (Secure.IsEnabled)
            {
                // Set only by the LoginSuccessful event, so closing the login any other way ends
                // the program.
                bool loggedIn = false;
                var login = new LoginWindow();
                login.LoginSuccessful += (s, a) => loggedIn = true;
                login.ShowDialog();
                if (!loggedIn)
                {
                    Shutdown();
                    return;
                }
            }

            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        /// <summary>The main window.</summary>
        public MainWindow PrimaryWindow
        {
            // The cast fails if MainWindow is set to another window type; OnStartup sets it to a
            // MainWindow.
            get { return (MainWindow)MainWindow; }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            CommManager.StopCOMSearch();
            StatisticsManager.Stop();
            base.OnExit(e);
        }
    }
}
