using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using LORRIRIA.Database;
using LORRIRIA.DirectoryClasses;
using LORRIRIA.Exporters;
using LORRIRIA.Files;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Graph;
using LORRIRIA.Reports.Grid;
using LORRIRIA.Reports.Grid.Models;
using LORRIRIA.Reports.Statistics;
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

        private DSDirectoryViewModel _datasetFolder;
        private DirectoryViewModel _reportFolder;

        /// <summary>
        /// A document window for each open report, as the explorer's "Add to current report"
        /// follows them.
        /// </summary>
        internal readonly DockSite dockSite = new DockSite();

        /// <summary>The errors shown in the log at the bottom of the window, oldest first.</summary>
        private readonly ObservableCollection<Helper_Classes.MTError> _log = new ObservableCollection<Helper_Classes.MTError>();

        public MainWindow()
        {
            InitializeComponent();
            Title = PrivateLabel.PrivateLabel.LabelingInformation.SoftwareTitle;
            lstDevices.ItemsSource = DeviceRegistry.devices;
            lstLog.ItemsSource = _log;
            DataContext = _viewModel;
            _viewModel.ReportVMs.CollectionChanged += ReportVMs_CollectionChanged;

            tvDatasets.ItemsSource = DSDirectoryViewModel.Create(MTDB.DatasetHiddenRoot, null).Children;
            var reportFolders = new ObservableCollection<DirectoryViewModel>(RPTDirectoryViewModel.Create(MTDB.ReportHiddenRoot, null).Children);
            reportFolders.Add(new RPTCollectionFileDirectoryViewModel(null));
            tvReports.ItemsSource = reportFolders;

            datasetGrid.grid.ContextMenu = new ContextMenu { ItemContainerStyle = (Style)FindResource("CommandMenuItem") };
            datasetGrid.grid.ContextMenuOpening += Grid_ContextMenuOpening;
            datasetGrid.grid.SelectionChanged += datasetGrid_SelectionChanged;
            InitializeAlarmLog();
        }

        /// <summary>The reports open in the main window.</summary>
        public static IEnumerable<MTReport> OpenReports
        {
            get
            {
                var window = Application.Current.MainWindow as MainWindow;
                return window == null ? Enumerable.Empty<MTReport>() : window.dockSite.DocumentWindows.Select(a => ((ReportWindow)a).ReportItem);
            }
        }

        private void ReportVMs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            dockSite.DocumentWindows.Clear();
            foreach (ReportViewModel reportVM in _viewModel.ReportVMs)
                dockSite.DocumentWindows.Add(reportVM.Window);
        }

        /// <summary>
        /// Opens the datasets together in a new grid report.
        /// </summary>
        internal void OpenDatasets(IEnumerable<VelleNix.Dataset> datasets)
        {
            var report = new MTGrid();
            foreach (VelleNix.Dataset dataset in datasets)
                report.AddDataset(dataset);
            OpenReport(report);
        }

        internal void OpenReport(MTReport report)
        {
            var reportVM = new ReportViewModel(report);
            _viewModel.ReportVMs.Add(reportVM);
            tabReports.SelectedItem = reportVM;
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
            btnDownload.IsEnabled = btnDownloadStatistics.IsEnabled = btnDownloadGraph.IsEnabled = connected;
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
            OpenDownload(new MTGrid());
        }

        /// <summary>
        /// Downloads the logger's readings and opens them in a statistics report.
        /// </summary>
        private void DownloadStatistics_Click(object sender, RoutedEventArgs e)
        {
            OpenDownload(new MTStatisticsView());
        }

        /// <summary>
        /// Downloads the logger's readings and opens them in the report.
        /// </summary>
        private void OpenDownload(MTReport report)
        {
            report.AddDataset(DownloadToDatabase(SelectedDevice));
            OpenReport(report);
        }

        /// <summary>
        /// Downloads the logger's readings and keeps them in the database.
        /// </summary>
        private VelleNix.Dataset DownloadToDatabase(Device device)
        {
            VelleNix.Dataset dataset = device.Download();
            DataStores.Dataset.Store(dataset);
            UsageStatistics.StatisticsManager.UsageStats.AppendDownloadStatistics(dataset);
            return dataset;
        }

        /// <summary>
        /// Adds a math channel of the kind chosen to the selected report, once its inputs are
        /// chosen among the report's channels.
        /// </summary>
        private void AddMathChannel_Click(object sender, RoutedEventArgs e)
        {
            var reportVM = tabReports.SelectedItem as ReportViewModel;
            if (reportVM == null)
                return;
            var channel = (ViewStateMathChannel)Activator.CreateInstance((Type)((MenuItem)sender).Tag);
            new MathChannelProperties(channel, reportVM.Report.Children.OfType<Reports.DatasetViewState>()) { Owner = this }.ShowDialog();
            if (channel.Datasets.Any(d => d != null))
                reportVM.Report.Children.Add(channel);
        }

        /// <summary>
        /// Downloads the logger's readings and opens them in a graph report.
        /// </summary>
        private void DownloadGraph_Click(object sender, RoutedEventArgs e)
        {
            OpenReport(new MTGraph(DownloadToDatabase(SelectedDevice)));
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

        private void CloseReport_Click(object sender, RoutedEventArgs e)
        {
            var reportVM = tabReports.SelectedItem as ReportViewModel;
            if (reportVM == null || !SaveModifiedReports(new[] { reportVM.Report }))
                return;
            _viewModel.ReportVMs.Remove(reportVM);
            reportVM.Report.Dispose();
        }

        /// <summary>
        /// The window stays open when the user cancels saving its changed reports.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = !SaveModifiedReports(_viewModel.ReportVMs.Select(a => a.Report));
            base.OnClosing(e);
        }

        /// <summary>
        /// Asks whether to save the changed reports among those given, and where each goes, and
        /// saves them so: to a new row of the report root, or to a file the user names. False when
        /// the user cancels, in the question or in a file's save dialog.
        /// </summary>
        private bool SaveModifiedReports(IEnumerable<MTReport> reports)
        {
            List<SaveItem> items = reports.Where(r => r.Modified).Select(r => new SaveItem(r)).ToList();
            if (items.Count == 0)
                return true;
            var dialog = new SaveReportsDialog(items) { Owner = this };
            if (dialog.ShowDialog() != true)
                return false;
            if (!dialog.SaveChosen)
                return true;
            foreach (SaveItem item in items)
            {
                if (item.Decision == SaveDecision.SaveToDB)
                {
                    MTDB.SaveReport(item.Report, null, null);
                    item.Report.LastSaveDestination = SaveDestination.Database;
                    continue;
                }
                var file = new Microsoft.Win32.SaveFileDialog { FileName = item.Report.Title, Filter = Properties.Resources.ReportFileFilter };
                if (file.ShowDialog(this) != true)
                    return false;
                File.WriteAllBytes(file.FileName, SerializerHelper.SerializeToFile(item.Report));
                item.Report.LastSaveDestination = SaveDestination.File;
            }
            return true;
        }

        /// <summary>
        /// Opens a report file in a report tab; as in the report explorer, not once the trial has expired.
        /// </summary>
        private void OpenReportFile_Click(object sender, RoutedEventArgs e)
        {
            if (Secure.IsTrialExpired)
                return;
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = Properties.Resources.ReportFileFilter };
            if (dialog.ShowDialog(this) == true)
                OpenReport((MTReport)File.ReadAllBytes(dialog.FileName).DeserializeFromFile());
        }

        /// <summary>The grid report of the selected tab, if it is one.</summary>
        private MTGrid SelectedGrid
        {
            get { return (tabReports.SelectedItem as ReportViewModel)?.Report as MTGrid; }
        }

        /// <summary>
        /// Exports the selected grid report to a workbook and opens it.
        /// </summary>
        private void ExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedGrid != null)
                new OpenXmlExporter { Grid = SelectedGrid }.Export();
        }

        /// <summary>
        /// Exports the selected grid report to a workbook saved where the user chooses.
        /// </summary>
        private void SaveAsWorkbook_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedGrid == null)
                return;
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = Properties.Resources.ExcelWorkbookFileFilter, FileName = SelectedGrid.Title };
            if (dialog.ShowDialog(this) == true)
                new OpenXmlExporter { Grid = SelectedGrid }.Save(dialog.FileName);
        }

        /// <summary>
        /// Exports the selected grid report into a new workbook of Excel, driven by automation.
        /// </summary>
        private void ExportThroughExcel_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedGrid != null)
                new ExcelExporter { Grid = SelectedGrid }.Export();
        }

        private void SecurityMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            bool loggedIn = Secure.IsEnabled && Secure.CurrentUser != null;
            miEnableSecurity.IsEnabled = !Secure.IsEnabled;
            miAccount.IsEnabled = miAuditTrail.IsEnabled = loggedIn;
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

        /// <summary>Shows the audit trail's entries, newest first, to read and print.</summary>
        private void AuditTrail_Click(object sender, RoutedEventArgs e)
        {
            new MTControls.IconlessWindow { Title = Properties.Resources.AuditTrail, Content = new Security.Legacy.AuditTrailGrid(), Width = 640, Height = 480, Owner = this }.ShowDialog();
        }

        private void Account_Click(object sender, RoutedEventArgs e)
        {
            if (new AccountSetupDialog(Secure.CurrentUser) { Owner = this }.ShowDialog() == true)
                Secure.SaveChanges();
        }

        private void SaveTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTemplateName.Text))
                return;
            DeviceTemplate.SaveTemplate(SelectedDevice, txtTemplateName.Text.Trim());
            lstTemplates.ItemsSource = DeviceTemplate.GetTemplates(SelectedDevice);
        }

        private void Preferences_Click(object sender, RoutedEventArgs e)
        {
            new PreferenceUI.PreferencesWindow { Owner = this }.ShowDialog();
        }

        /// <summary>Shows the error in the log.</summary>
        internal void AppendLogError(Helper_Classes.MTError error)
        {
            _log.Add(error);
            lstLog.ScrollIntoView(error);
        }

        private void Workflows_Click(object sender, RoutedEventArgs e)
        {
            new Workflows.WorkflowsWindow { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Downloads the chosen loggers among those whose cloud behaviour is on into the database.
        /// </summary>
        private void CloudDownload_Click(object sender, RoutedEventArgs e)
        {
            var cloudDevices = DeviceRegistry.devices.Where(d => d.IsCloudEnabled()).ToList();
            var dialog = new Cloud.CloudDownloadDialog(cloudDevices.Select(d => new Cloud.CloudDeviceVM(d, d.Readings))) { Owner = this };
            if (dialog.ShowDialog() != true)
                return;
            foreach (Cloud.CloudDeviceVM chosen in dialog.ChosenDevices)
                DownloadToDatabase(cloudDevices.First(d => d.SerialNumber == chosen.SerialNumber));
        }

        /// <summary>
        /// Imports the readings of a PocketPC file into the database and opens them in a grid
        /// report.
        /// </summary>
        private void ImportPocketPC_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = Properties.Resources.PocketPCFileFilter };
            if (dialog.ShowDialog(this) != true)
                return;
            VelleNix.Dataset dataset = PocketPCXML.DeserializeToDataset(dialog.FileName);
            DataStores.Dataset.Store(dataset);
            OpenDatasets(new[] { dataset });
        }
    
        #region Explorer

        private void tvDatasets_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            _datasetFolder = e.NewValue as DSDirectoryViewModel;
            datasetGrid.grid.ItemsSource = _datasetFolder == null ? null : _datasetFolder.Datasets;
        }

        private void datasetGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_datasetFolder == null)
                return;
            _datasetFolder.SelectedSets.Clear();
            foreach (DatasetPreviewViewModel set in datasetGrid.grid.SelectedItems)
                _datasetFolder.SelectedSets.Add(set);
        }

        private void tvReports_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            _reportFolder = e.NewValue as DirectoryViewModel;
            var folder = _reportFolder as RPTDirectoryViewModel;
            var collection = _reportFolder as ReportCollectionViewModel;
            gridReports.ItemsSource = folder != null ? folder.Reports : collection != null ? (System.Collections.IEnumerable)collection.Reports : null;
        }

        private void gridReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var folder = _reportFolder as RPTDirectoryViewModel;
            if (folder == null)
                return;
            folder.SelectedSets.Clear();
            foreach (object row in gridReports.SelectedItems)
                folder.SelectedSets.Add(row);
        }

        /// <summary>Opens the report of a row; as in the report explorer, not once the trial has expired.</summary>
        private void gridReports_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Secure.IsTrialExpired)
                return;
            var dbRow = gridReports.SelectedItem as ReportDBPreviewViewModel;
            var fileRow = gridReports.SelectedItem as ReportFilePreviewViewModel;
            if (dbRow != null)
                OpenReport(MTDB.LoadReport(dbRow.Report));
            else if (fileRow != null)
                OpenReport(fileRow.Report.GetReport());
        }

        /// <summary>
        /// A row's context menu holds the commands of its folder.
        /// </summary>
        private void Grid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var grid = (DataGrid)sender;
            var set = grid.SelectedItem as DatasetPreviewViewModel;
            var report = grid.SelectedItem as ReportDBPreviewViewModel;
            grid.ContextMenu.ItemsSource = set != null ? set.CommandsVM : report != null ? report.CommandsVM : null;
        }

        private void SearchDatasets_Click(object sender, RoutedEventArgs e)
        {
            var results = ((IEnumerable<DirectoryViewModel>)tvDatasets.ItemsSource).OfType<DSSearchResultsViewModel>().First();
            results.SearchSets = new ObservableCollection<DatasetPreviewViewModel>(MTDB.SearchDatasets(txtSearchDatasets.Text).Select(a => new DatasetPreviewViewModel(a, results.ChildCommands)));
            results.IsSelected = true;
            datasetGrid.grid.ItemsSource = results.Datasets;
        }

        private void SearchReports_Click(object sender, RoutedEventArgs e)
        {
            var results = ((IEnumerable<DirectoryViewModel>)tvReports.ItemsSource).OfType<RPTSearchResultsViewModel>().First();
            results.SearchReports = new ObservableCollection<ReportDBPreviewViewModel>(MTDB.SearchReports(txtSearchReports.Text).Select(a => new ReportDBPreviewViewModel(a, results.ChildCommands)));
            results.IsSelected = true;
            gridReports.ItemsSource = results.Reports;
        }

        private void FolderName_LostFocus(object sender, RoutedEventArgs e)
        {
            ((DirectoryViewModel)((FrameworkElement)sender).DataContext).IsInEditMode = false;
        }

        /// <summary>
        /// Dragging a folder of the tree starts moving it.
        /// </summary>
        private void Tree_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var folder = ((TreeView)sender).SelectedItem as DBDirectoryViewModel;
            if (e.LeftButton != MouseButtonState.Pressed || folder == null || folder.IsReadOnly || folder.IsInEditMode
                || ((DependencyObject)e.OriginalSource).FindParent<TreeViewItem>() == null)
                return;
            DragDrop.DoDragDrop((DependencyObject)sender, new DataObject(typeof(DirectoryViewModel), folder), DragDropEffects.Move);
        }

        /// <summary>
        /// A folder dropped on a folder of its own tree, or the selected rows of the dataset or
        /// report list dropped on a folder, move there; reports dropped on a collection are copied
        /// into it.
        /// </summary>
        private void Tree_Drop(object sender, DragEventArgs e)
        {
            var item = ((DependencyObject)e.OriginalSource).FindParent<TreeViewItem>();
            var target = item == null ? null : item.DataContext as DirectoryViewModel;
            if (target == null)
                return;

            var folder = e.Data.GetData(typeof(DirectoryViewModel)) as DirectoryViewModel;
            if (folder != null)
            {
                if (target.CanCopyHere(folder) && (folder is DSDirectoryViewModel) == (target is DSDirectoryViewModel))
                    target.CopyFolderHere(folder);
                return;
            }

            object[] rows = e.Data.GetData(typeof(DatasetPreviewViewModel)) as object[] ?? e.Data.GetData(typeof(ReportDBPreviewViewModel)) as object[];
            if (rows == null)
                return;
            if (target is ICollectionViewModel)
            {
                target.CopyObjectsHere(rows);
                return;
            }
            ICommand move = rows[0] is DatasetPreviewViewModel ? _datasetFolder.MoveCommand : ((RPTDirectoryViewModel)_reportFolder).MoveCommand;
            if (target.CanCopyHere(rows[0]) && move.CanExecute(null))
                move.Execute(target);
        }

        #endregion
    }
}
