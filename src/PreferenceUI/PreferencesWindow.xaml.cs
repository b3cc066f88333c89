using System;
using System.Linq;
using System.Windows;
using LORRIRIA.Cloud;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Statistics;
using MTCommon.Extensions;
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
        private readonly ContactsVM _contacts = new ContactsVM();
        private readonly CloudConfiguration _cloud = Preferences.CloudConfiguration.DeepCopy();

        public PreferencesWindow()
        {
            InitializeComponent();
            _emailTest = new EmailTestNotificationSettingsVM(new ViewService(this));
            _emailTest.LoadSettings();
            _interop.LoadSettings();
            _contacts.LoadSettings();
            tabEmail.DataContext = _emailTest;
            tabInterop.DataContext = _interop;
            tabContacts.DataContext = _contacts;
            tabCloud.DataContext = _cloud;
            cloudLogin.DataContext = CloudService.Session;
            lstProviders.ItemsSource = DeviceRegistry.comStreamProviders.OfType<DeviceProviderBase>().Select(DeviceProviderVMFactory.GetVM).ToList();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (pwdMail.Password.Length > 0)
                Settings.Default.MailPassword = pwdMail.Password.Encrypt();
            _emailTest.SaveChanges();
            _interop.SaveChanges();
            _contacts.SaveChanges();
            Preferences.CloudConfiguration = _cloud;
            Settings.Default.Save();
            DialogResult = true;
        }

        /// <summary>
        /// Logs in to the cloud account as entered; when that fails, says so with a link to the
        /// server.
        /// </summary>
        private void CloudLogIn_Click(object sender, RoutedEventArgs e)
        {
            if (CloudService.LogIn(_cloud))
                return;
            string server = CloudService.ServerAndPort(_cloud);
            var message = new CloudAccountMessageBox { Owner = this };
            message.DataContext = new CloudAccountMessageVM(new ViewService(message), Properties.Resources.CloudNotConnectedTitle,
                string.Format(Properties.Resources.CloudNotConnectedFormat, server), "http://" + server, server);
            message.ShowDialog();
        }

        /// <summary>
        /// Manages the statistics new statistics reports start with; they are kept when the
        /// dialog closes.
        /// </summary>
        private void DefaultStatistics_Click(object sender, RoutedEventArgs e)
        {
            var statistics = new DefaultStatisticsManagementVM();
            new ItemManagementDialog { DataContext = statistics, Owner = this }.ShowDialog();
            Preferences.DefaultStatistics = statistics.Items.Select(vm => vm.Item).ToList();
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
