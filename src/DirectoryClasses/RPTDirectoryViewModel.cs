/*
 * Shows one report folder in the tree and the rows of its report list. Create picks the view model
 * kind from the folder's type and is used again for each child folder. InitializeCommands builds
 * the open, save-to-file and delete commands into _childCommands, which every row made by the
 * Reports list shares. That list is loaded once from the folder's entity collection and then
 * follows its AssociationChanged events. SelectedSets holds untyped items, and SelectedReports
 * takes the report rows out of it for the commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using MTControls.Helpers;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Security;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// A folder of the report tree: its subfolders, its reports and the commands for the selected
    /// ones (open, save to a file, delete).
    /// </summary>
    public class RPTDirectoryViewModel : DBDirectoryViewModel
    {
        protected CommandsViewModel _childCommands;
        private ObservableCollection<ReportDBPreviewViewModel> _reports;
        private CommandViewModel _deleteReportsCommand;

        public RPTDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
            InitializeCommands();
        }

        /// <summary>
        /// The view model of the folder: the special folders get their own kinds.
        /// </summary>
        public static RPTDirectoryViewModel Create(Directory directory, DirectoryViewModel parent)
        {
            // Any folder that is neither a recycle bin nor a search folder gets the plain view
            // model.
            if (directory is RPTRecycleDirectory)
                return new RPTRecycleDirectoryViewModel(directory, parent);
            if (directory is RPTSearchDirectory)
            {
                var search = new RPTSearchResultsViewModel(directory, parent);
                search.Name = directory.Name;
                // A search folder starts with an empty result list.
                search.SearchReports = new ObservableCollection<ReportDBPreviewViewModel>();
                return search;
            }
            return new RPTDirectoryViewModel(directory, parent);
        }

        public new RPTDirectory Directory
        {
            get { return (RPTDirectory)_directory; }
        }

        /// <summary>The rows the user selected in the report list.</summary>
        public ObservableCollection<object> SelectedSets { get; } = new ObservableCollection<object>();

        /// <summary>
        /// The folder's reports, loaded on first read and kept in step with the folder.
        /// </summary>
        public virtual ReadOnlyObservableCollection<ReportDBPreviewViewModel> Reports
        {
            get
            {
                if (_reports == null)
                {
                    // Reloads from the database only when the folder says it can; otherwise the
                    // rows come from what the entity collection already holds.
                    if (Directory.CanLoadReports())
                        MTDB.RefreshDir(Directory);

                    _reports = new ObservableCollection<ReportDBPreviewViewModel>(Directory.Reports.Select(a => new ReportDBPreviewViewModel(a, _childCommands)));
                    // Subscribed once, as this block runs only while _reports is null. Each read
                    // returns a new read-only wrapper over the same list.
                    Directory.Reports.AssociationChanged += Reports_AssociationChanged;
                }
                return new ReadOnlyObservableCollection<ReportDBPreviewViewModel>(_reports);
            }
        }

        private void Reports_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            var report = e.Element as Report;
            // Only Add and Remove are handled. First throws if no row holds the removed report,
            // and the row also leaves the selection.
            if (e.Action == CollectionChangeAction.Add)
                _reports.Add(new ReportDBPreviewViewModel(report, _childCommands));
            else if (e.Action == CollectionChangeAction.Remove)
            {
                var row = _reports.First(a => a.Report == report);
                _reports.Remove(row);
                SelectedSets.Remove(row);
            }
        }

        private IEnumerable<Report> SelectedReports
        {
            // Items that aren't report rows are skipped. The array copies the selection, so the
            // command loops don't see it change.
            get { return SelectedSets.OfType<ReportDBPreviewViewModel>().Select(a => a.Report).ToArray(); }
        }

        /// <summary>
        /// Deletes the selected reports after the user confirms: to the recycle bin, or for good
        /// from the recycle bin.
        /// </summary>
        public CommandViewModel DeleteReportsCommand
        {
            get
            {
                if (_deleteReportsCommand == null)
                {
                    // Built once and cached, so every row's menu shares this command.
                    _deleteReportsCommand = new CommandViewModel(new RelayCommand(
                        a => UIResponseHelpers.ConfirmReportDelete(SelectedReports, IsRecycleBin),
                        a => !Secure.IsTrialExpired && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteReports) && SelectedSets.Count > 0),
                        Properties.Resources.Delete);
                }
                return _deleteReportsCommand;
            }
        }

        /// <summary>
        /// Moves the selected reports to the folder it is run with (a drop on a folder).
        /// </summary>
        public RelayCommand MoveCommand
        {
            // A new command is made on each read. Its parameter must be a DirectoryViewModel, and
            // the target receives a copy of the selection.
            get { return new RelayCommand(a => ((DirectoryViewModel)a).CopyObjectsHere(SelectedSets.ToArray()), Move_CanExecute); }
        }

        protected override void InitializeCommandsInternal()
        {
            base.InitializeCommandsInternal();

            _menuItems.Add(new CommandViewModel(new RelayCommand(a => MTDB.MoveReportFolderToRecycleBin(Directory), a => CanDeleteFolder), Properties.Resources.Delete));

            var open = new CommandViewModel(new RelayCommand(a => Open(), Open_CanExecute), Properties.Resources.Open);
            var saveToFile = new CommandViewModel(new RelayCommand(a => SaveToFile(), SaveToFile_CanExecute), Properties.Resources.SaveToFile);
            // Must be set before Reports is first read, since every row is built with it.
            _childCommands = new CommandsViewModel(open, saveToFile, DeleteReportsCommand);
        }

        private void Open()
        {
            // Each report row is loaded into a full report before it is handed to the main window.
            foreach (Report report in SelectedReports)
                MainWindowRef.OpenReport(MTDB.LoadReport(report));
        }

        /// <summary>
        /// Saves each selected report to a file the user names.
        /// </summary>
        private void SaveToFile()
        {
            foreach (Report row in SelectedReports)
            {
                // The report's title is the default file name. Cancelling one dialog skips only
                // that report and goes on to the next.
                var dialog = new SaveFileDialog { FileName = row.Title, Filter = Properties.Resources.ReportFileFilter };
                if (dialog.ShowDialog() != true)
                    continue;
                // WriteAllBytes replaces any file already at the chosen path.
                System.IO.File.WriteAllBytes(dialog.FileName, SerializerHelper.SerializeToFile(MTDB.LoadReport(row)));
            }
        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            return Create(child, this);
        }

        protected virtual bool Open_CanExecute(object obj)
        {
            // Opening and saving need no permission, only that the trial hasn't expired and
            // something is selected; moving and deleting also need MoveDeleteReports.
            return !Secure.IsTrialExpired && SelectedSets.Count > 0;
        }

        protected virtual bool Move_CanExecute(object obj)
        {
            return !Secure.IsTrialExpired && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteReports) && SelectedSets.Count > 0;
        }

        protected virtual bool SaveToFile_CanExecute(object obj)
        {
            return !Secure.IsTrialExpired && SelectedSets.Count > 0;
        }

        public override bool CanCopyHere(object o)
        {
            // Only report rows can be dropped here, and never into a search results folder.
            return o is ReportDBPreviewViewModel && !(Directory is RPTSearchDirectory);
        }

        public override void CopyObjectsHere(IEnumerable<object> o)
        {
            // OfType drops any item that isn't a report row instead of throwing.
            MTDB.MoveReports(o.OfType<ReportDBPreviewViewModel>().Select(a => a.Report).ToArray(), Directory);
        }
    }
}
