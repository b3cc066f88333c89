using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORRIRIA.Files;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Graph;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Grid.Models;
using LORRIRIA.Security;
using LORRIRIA.Wizards;
using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// The program's main window: the connected loggers and what can be done with them.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel _viewModel = new MainWindowViewModel { ReportVMs = new AddManyObservableCollection<ReportViewModel>() };

        public MainWindow()
        {
            InitializeComponent();
            lstDevices.ItemsSource = DeviceRegistry.devices;
            DataContext = _viewModel;
        }

        private Device SelectedDevice
        {
            get { return lstDevices.SelectedItem as Device; }
        }

        private void lstDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Device device = SelectedDevice;
            pnlDevice.DataContext = device;
            bool connected = device != null && device.COMConnected;
            btnLCD.IsEnabled = connected && device is Device_2000Series;
            btnCommunication.IsEnabled = connected;
            btnCalibrate.IsEnabled = connected && device.Features.RequiresCalibration;
            btnDownload.IsEnabled = btnDownloadGraph.IsEnabled = connected;
            btnSaveTemplate.IsEnabled = device != null;
            lstTemplates.ItemsSource = device == null ? null : DeviceTemplate.GetTemplates(device);
        }

        /// <summary>
        /// Selects the connected logger of the model, serial number and ID asked for.
        /// </summary>
        private void SelectDevice_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new DeviceSelectionDialog { Owner = this };
            if (dialog.ShowDialog() != true)
                return;
            Device match = DeviceRegistry.devices.FirstOrDefault(d => d.ModelInformation.Model == dialog.Model
                && (!dialog.UseSerial || d.SerialNumber == dialog.Serial)
                && (!dialog.UseID || d.ID == dialog.ID));
            if (match == null)
                MessageBox.Show(this, Properties.Resources.NoMatchingDevice, Properties.Resources.SelectModel);
            else
                lstDevices.SelectedItem = match;
        }

        private void LCD_Click(object sender, RoutedEventArgs e)
        {
            new LCDScreenshotDialog(SelectedDevice) { Owner = this }.Show();
        }

        private void Communication_Click(object sender, RoutedEventArgs e)
        {
            new DirectCommunicationDialog(SelectedDevice) { Owner = this }.Show();
        }

        private void Calibrate_Click(object sender, RoutedEventArgs e)
        {
            if (new CalibrationWizard(SelectedDevice) { Owner = this }.ShowDialog() == true)
                lstDevices.Items.Refresh();
        }

        /// <summary>
        /// Downloads the logger's readings and opens them in a grid report.
        /// </summary>
        private void Download_Click(object sender, RoutedEventArgs e)
        {
            var report = new MTGrid();
            report.AddDataset(SelectedDevice.Download());
            OpenReport(report);
        }

        /// <summary>
        /// Downloads the logger's readings and opens them in a graph report.
        /// </summary>
        private void DownloadGraph_Click(object sender, RoutedEventArgs e)
        {
            OpenReport(new MTGraph(SelectedDevice.Download()));
        }

        private void NewGraph_Click(object sender, RoutedEventArgs e)
        {
            OpenReport(new MTGraph());
        }

        /// <summary>
        /// Opens the channels of the selected report in a graph report.
        /// </summary>
        private void GraphOfReport_Click(object sender, RoutedEventArgs e)
        {
            var reportVM = tabReports.SelectedItem as ReportViewModel;
            if (reportVM != null)
                OpenReport(new MTGraph(reportVM.Report));
        }

        private void OpenReport(MTReport report)
        {
            var reportVM = new ReportViewModel(report);
            _viewModel.ReportVMs.Add(reportVM);
            tabReports.SelectedItem = reportVM;
        }

        private void CloseReport_Click(object sender, RoutedEventArgs e)
        {
            var reportVM = tabReports.SelectedItem as ReportViewModel;
            if (reportVM == null)
                return;
            _viewModel.ReportVMs.Remove(reportVM);
            reportVM.Report.Dispose();
        }

        private void SecurityMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            bool loggedIn = Secure.IsEnabled && Secure.CurrentUser != null;
            miEnableSecurity.IsEnabled = !Secure.IsEnabled;
            miAccount.IsEnabled = miChangePassword.IsEnabled = loggedIn;
        }

        /// <summary>
        /// Sets up the administrator's account, which switches security on.
        /// </summary>
        private void EnableSecurity_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new AccountSetupDialog { Owner = this };
            dialog.txtUsername.Text = Secure.AdminUsername;
            if (dialog.ShowDialog() == true)
                Secure.EnableSecurity(dialog.Password, dialog.FirstName, dialog.LastName, dialog.Email);
        }

        private void Account_Click(object sender, RoutedEventArgs e)
        {
            if (new AccountSetupDialog(Secure.CurrentUser) { Owner = this }.ShowDialog() == true)
                Secure.SaveChanges();
        }

        private void ChangePassword_Click(object sender, RoutedEventArgs e)
        {
            var prompt = new UserPasswordDialog { Owner = this };
            if (prompt.ShowDialog() == true)
                Secure.UpdateCurrentUserPassword(prompt.Password);
        }

        private void SaveTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTemplateName.Text))
                return;
            DeviceTemplate.SaveTemplate(SelectedDevice, txtTemplateName.Text.Trim());
            lstTemplates.ItemsSource = DeviceTemplate.GetTemplates(SelectedDevice);
        }
    }
}
