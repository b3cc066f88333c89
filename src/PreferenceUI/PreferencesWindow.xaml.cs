using System;
using System.Linq;
using System.Windows;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using MTControls;
using VelleNix.Communications;

namespace LORRIRIA.PreferenceUI
{
    /// <summary>
    /// The preferences: mail server and e-mail test, interop service, device providers and cloud
    /// account. OK saves the pages; Cancel leaves the settings as they were.
    /// </summary>
    public partial class PreferencesWindow : IconlessWindow
    {
        private readonly EmailTestNotificationSettingsVM _emailTest;
        private readonly InteropVM _interop = new InteropVM();

        public PreferencesWindow()
        {
            InitializeComponent();
            _emailTest = new EmailTestNotificationSettingsVM(new ViewService(this));
            _emailTest.LoadSettings();
            _interop.LoadSettings();
            tabEmail.DataContext = _emailTest;
            tabInterop.DataContext = _interop;
            lstProviders.ItemsSource = DeviceRegistry.comStreamProviders.OfType<DeviceProviderBase>().Select(DeviceProviderVMFactory.GetVM).ToList();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (pwdMail.Password.Length > 0)
                Settings.Default.MailPassword = pwdMail.Password.Encrypt();
            _emailTest.SaveChanges();
            _interop.SaveChanges();
            Settings.Default.Save();
            DialogResult = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The mail server fields edit the settings directly; without OK they are read back.
            if (DialogResult != true)
                Settings.Default.Reload();
            base.OnClosed(e);
        }
    }
}
