/*
 * View models for directory-like nodes in a dataset and report browser: a hidden root, a recycle
 * bin, a search-results node, an add-to-report command, and a report collection node. The recycle
 * bin builds menu commands that call MTDB to empty or restore deleted datasets. These commands are
 * gated by trial state and the MoveDeleteDatasets permission. The search-results node serves a
 * replaceable set of dataset previews and refuses children and copies. The open-reports command
 * rebuilds one child command per open report on each read, and the report collection mirrors its
 * source's previews minus the header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using MTControls.Helpers;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Security;
using LORRIRIA;
using ActiproSoftware.Windows.Controls.Docking;

namespace LORRIRIA.DirectoryClasses
{
    public partial class DSHiddenRootDirectoryViewModel : DSDirectoryViewModel
    {
        protected override Uri IconURI
        {
            // A new Uri is built from the looked-up string on every read.
            get { return new Uri(StringLookup.A(1974700780)); }
        }

        public override bool IsRoot
        {
            get { return true; }
        }
    }

    public partial class DSRecycleDirectoryViewModel : DSDirectoryViewModel
    {
        /// <summary>
        /// Builds two bin-level menu commands, empty and restore all, and appends them to
        /// _menuItems. Both use CanEmpty, so they are enabled under the same conditions. It then
        /// builds the per-selection child commands: restore and the inherited
        /// DeleteDatasetsCommand.
        /// </summary>
        protected override void InitializeCommandsInternal()
        {
            CommandViewModel emptyCommand = new CommandViewModel(new RelayCommand(
             a =>
             {
                 // Deleted datasets are removed permanently only when the user answers Yes; any
                 // other answer leaves the bin as it is.
                 if (MessageBox.Show(Properties.Resources.PermDeleteConfirmation, Properties.Resources.AreYouSure, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                 {
                     MTDB.EmptyDeletedDatasets();
                 }
             },
             CanEmpty
         ), Properties.Resources.EmptyDeletedItems);


            // The second lookup key here is the same key that this file raises as a property
            // change when a Name changes.
            LocalizationHelpers.BindLocalizedStringToObject(emptyCommand, StringLookup.A(1974700725), StringLookup.A(1974717451));

            _menuItems.Add(emptyCommand);


            // Restoring everything runs without a confirmation prompt, unlike emptying.
            CommandViewModel restoreAll = new CommandViewModel(new RelayCommand(
             a =>
             {
                 MTDB.RestoreDeletedDatasets();
             },
             CanEmpty
         ), Properties.Resources.RestoreDeletedItems);

            LocalizationHelpers.BindLocalizedStringToObject(restoreAll, StringLookup.A(1974700691), StringLookup.A(1974717451));

            _menuItems.Add(restoreAll);

            CommandViewModel restoreMembersCVC = new CommandViewModel(new RelayCommand(
               parameter =>
               {
                   // ToArray evaluates the selection once, before the restore call runs.
                   var sets = SelectedSets.Select(a => a.Dataset).ToArray();

                   MTDB.RestoreDeletedDatasets(sets);

               },
               CanRestore
            ), Properties.Resources.Restore);

            LocalizationHelpers.BindLocalizedStringToObject(restoreMembersCVC, StringLookup.A(1974700927), StringLookup.A(1974717451));

            _childCommands = new CommandsViewModel(restoreMembersCVC,
                                         DeleteDatasetsCommand
                                        );

        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            // A recycle bin cannot create child directory view models, so any attempt to add one
            // throws.
            throw new NotImplementedException(Properties.ExceptionsRes.RecycleBinsCannotHaveSubfolders);
        }

        protected override bool CanOpen(object sender)
        {
            return false;
        }

        /// <summary>
        /// Checks run in order: an expired trial or a missing MoveDeleteDatasets permission
        /// disables the command. Otherwise it is enabled when the bin's directory holds datasets or
        /// the bin has child nodes. For example, 0 datasets and 2 children gives true.
        /// </summary>
        private bool CanEmpty(object nullObj)
        {
            if (Secure.IsTrialExpired)
                return false;

            if (!Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteDatasets))
                return false;

            if (Directory.Datasets.Count > 0)
                return true;


            return Children.Count > 0;
        }

        protected override Uri IconURI
        {
            get { return new Uri(StringLookup.A(1974700887)); }
        }
        public override bool IsRecycleBin { get { return true; } }
        public override bool CanAddFolder
        {
            get { return false; }
        }

        public override string PreviewText { get { return LORRIRIA.Properties.Resources.DeletePreviewText; } }
        /// <summary>
        /// Dropping previews on the bin starts the delete confirmation instead of copying. Cast is
        /// lazy, so an item that is not a DatasetPreviewViewModel fails only when the sequence is
        /// enumerated.
        /// </summary>
        public override void CopyObjectsHere(IEnumerable<object> o)
        {
            var sets = o.Cast<DatasetPreviewViewModel>().Select(a => a.Dataset);

            UIResponseHelpers.ConfirmDatasetDelete(sets, false);
        }

        protected override bool Move_CanExecute(object obj)
        {
            return false;
        }

        /// <summary>
        /// Each dropped folder is moved to the recycle bin in turn. The cast throws for folders
        /// that are not DBDirectoryViewModel, and `as` yields null when the directory is not a
        /// DSDirectory.
        /// </summary>
        public override void CopyFoldersHere(IEnumerable<DirectoryViewModel> folders)
        {
            foreach (var obj in folders)
                MTDB.MoveDSFolderToRecycle(((DBDirectoryViewModel)obj).Directory as DSDirectory);
        }

        /// <summary>
        /// Restoring the selection needs MoveDeleteDatasets permission, as emptying does, and at
        /// least one selected set.
        /// </summary>
        private bool CanRestore(object a)
        {
            if (Secure.IsTrialExpired)
                return false;

            if (!Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteDatasets))
                return false;

            // With the trial active and the permission granted, one selected set is enough: a
            // count of 1 gives true and 0 gives false.
            return SelectedSets.Count > 0;
        }
    }

    public partial class DSSearchResultsViewModel : DSDirectoryViewModel
    {



        private string _Name;
        /// <summary>
        /// The setter returns early when the value is unchanged, so no notification is raised for a
        /// repeated assignment.
        /// </summary>
        public override string Name { get { return _Name; } set { if (value == _Name) return; _Name = value; OnPropertyChanged(StringLookup.A(1974717451)); } }

        public CommandsViewModel ChildCommands
        {
            // Exposes the inherited child command set so it can be bound from outside.
            get { return _childCommands; }
        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            throw new NotImplementedException(Properties.ExceptionsRes.CannotHaveChildren);

        }

        public override bool CanAddFolder
        {
            get { return false; }
        }

        /// <summary>
        /// Search results have no backing directory, so this always returns null.
        /// </summary>
        public DSDirectory Directory
        {
            get { return null; }
        }

        private ObservableCollection<DatasetPreviewViewModel> _SearchSets;
        public ObservableCollection<DatasetPreviewViewModel> SearchSets
        {
            get { return _SearchSets; }
            set
            {
                // The setter skips an identical reference. Otherwise it stores the new collection
                // and raises two property-change notifications so dependent bindings re-read.
                if (value == _SearchSets) return;
                {
                    _SearchSets = value;
                    OnPropertyChanged(StringLookup.A(1974701036));
                    OnPropertyChanged(StringLookup.A(1974725207));
                }
            }

        }

        public override ReadOnlyObservableCollection<DatasetPreviewViewModel> Datasets
        {
            // Each read wraps the current _SearchSets in a new read-only view. Reading it before
            // SearchSets is assigned throws ArgumentNullException, because the wrapper rejects a
            // null list.
            get { return new ReadOnlyObservableCollection<DatasetPreviewViewModel>(_SearchSets); }
        }

        public override bool CanCopyHere(DirectoryViewModel folder)
        {
            return false;
        }

    }

    /// <summary>
    /// Carries file paths, folder paths and a destination folder ID for a drag import. The values
    /// can be read publicly but set only inside the class.
    /// </summary>
    public class ExplorerDragImportEventArgs : RoutedEventArgs
    {

        private IEnumerable<string> files;
        private IEnumerable<string> folders;
        private long destinationFolderid;

        public IEnumerable<string> Files
        {
            get { return files; }
            private set { files = value; }
        }
        public IEnumerable<string> Folders
        {
            get { return folders; }
            private set { folders = value; }
        }

        public long DestinationFolderID
        {
            get { return destinationFolderid; }
            private set { destinationFolderid = value; }
        }


    }

    /** Represents the "Add to current report" command
     * with submenu items for open reports
     */
    public class OpenReportsCommandViewModel : CommandViewModel
    {

        /// <summary>
        /// One RelayCommand is shared by this item and every child item. Each child passes its own
        /// report as the command parameter.
        /// </summary>
        public RelayCommand AddToReportCommand;
        private MainWindow _windowReference;

        public OpenReportsCommandViewModel(Action<object> execute)
            : base(null, Properties.Resources.AddToCurrentReport)
        {
            // The main window may not exist yet at construction; ChildCommands retries the lookup
            // and subscription later.
            _windowReference = System.Windows.Application.Current.MainWindow as MainWindow;
            if (_windowReference != null) _windowReference.dockSite.DocumentWindows.CollectionChanged += DocumentWindows_CollectionChanged;

            AddToReportCommand = new RelayCommand(execute, CanExecute);
            // The base constructor received null for the command, so it is assigned here once the
            // RelayCommand exists.
            Command = AddToReportCommand;
        }

        public override ObservableCollection<CommandViewModel> ChildCommands
        {
            get
            {
                // Looks up the main window lazily and subscribes to its document-window changes
                // only once a window is found.
                if (_windowReference == null)
                {
                    _windowReference = System.Windows.Application.Current.MainWindow as MainWindow;
                    if (_windowReference != null) _windowReference.dockSite.DocumentWindows.CollectionChanged += DocumentWindows_CollectionChanged;
                }
                // A new list is built on every read, with one command per open report, titled by
                // the report. For example, two open reports yield two children sharing
                // AddToReportCommand.
                return new ObservableCollection<CommandViewModel>(MainWindow.OpenReports.Select(val => new CommandViewModel(AddToReportCommand, val.Title, val)));

            }
            set { base.ChildCommands = value; }
        }


        private void DocumentWindows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // BeginInvoke queues the notification on the window's dispatcher, so it runs later on
            // that thread rather than inside the collection-change event.
            _windowReference.Dispatcher.BeginInvoke((Action)(OnOpenReportsCollectionChanged));
        }

        /// <summary>
        /// Disabled when there is no main window or no open report. Otherwise it is enabled unless
        /// the trial has expired.
        /// </summary>
        private bool CanExecute(object nullObj)
        {
            if (_windowReference == null)
                return false;

            if (MainWindow.OpenReports.FirstOrDefault() != null)
                return !Secure.IsTrialExpired;
            else
                return false;
        }


        private void OnOpenReportsCollectionChanged()
        {
            // Raises one property-change notification so bindings re-read the property it names.
            OnPropertyChanged(StringLookup.A(1974701051));
        }

    }

    public class ReportCollectionViewModel : DirectoryViewModel, ICollectionViewModel
    {
        /// <summary>
        /// Header report whose Title serves as this collection's name.
        /// </summary>
        private PhantomReport _header;
        /// <summary>
        /// Lazily built preview list; it stays null until Reports is first read.
        /// </summary>
        private ObservableCollection<ReportFilePreviewViewModel> _sets;
        private MTReportCollection _collection;

        public ReportCollectionViewModel(MTReportCollection collection, RPTCollectionFileDirectoryViewModel parent)
            : base(parent)
        {
            _collection = collection;
            // First throws if the collection has no header preview. If the header's report is not
            // a PhantomReport, the constructor returns with _header left null.
            var header = collection.Previews.First(a => a.Type == ReportType.CollectionHeader).GetReport() as PhantomReport;
            if (header == null)
                return;

            _header = header;
        }

        public virtual ReadOnlyObservableCollection<ReportFilePreviewViewModel> Reports
        {
            get
            {
                // The list and the change subscription are created only on the first read. Later
                // reads reuse _sets, wrapped in a new read-only view each time.
                if (_sets == null)
                {
                    _sets = new ObservableCollection<ReportFilePreviewViewModel>(
                  from a in _collection.Previews
                  where a.Type != ReportType.CollectionHeader
                  select new ReportFilePreviewViewModel(a)
              );

                    _collection.Previews.CollectionChanged += Previews_CollectionChanged;
                }


                return new ReadOnlyObservableCollection<ReportFilePreviewViewModel>(_sets);
            }
        }

        private void Previews_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are mirrored. Any other action breaks into an attached debugger
            // and is otherwise ignored, so _sets can drift from the source after a Replace or
            // Reset.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Header previews are filtered out here, just as when the list is first built.
                    var added = from v in e.NewItems.Cast<ReportFileDB>()
                                where v.Type != ReportType.CollectionHeader
                                select v;

                    foreach (var report in added)
                        _sets.Add(new ReportFilePreviewViewModel(report));

                    break;
                case NotifyCollectionChangedAction.Remove: //remove the collection element
                    foreach (ReportFileDB report in e.OldItems)
                    {
                        // Matches by report reference; First throws if no preview in _sets holds
                        // that report.
                        ReportFilePreviewViewModel preview = (from x in _sets
                                                              where x.Report == report
                                                              select x).First();

                        _sets.Remove(preview);
                    }
                    break;
                default:
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    return;
            }
        }


        public MTReportCollection Collection { get { return _collection; } }
        public override string Name
        {
            get
            {
                // Reading and writing the name go straight to the header report's Title.
                return _header.Title;
            }
            set
            {
                if (value == _header.Title) return;
                _header.Title = value;
                OnPropertyChanged(StringLookup.A(1974717451));
            }
        }

        protected override void CompleteNameEdit()
        {
            // The new name is stored in the header's Title as it is typed, but it is saved only
            // when the edit completes.
            _header.Save();
        }

        public override int Offset { get { return ICON_OFFSET; } }

        public override bool CanCopyHere(DirectoryViewModel folder)
        {
            return false;
        }

        public override void CopyFoldersHere(IEnumerable<DirectoryViewModel> folder)
        {
            throw new NotImplementedException();
        }



        public override void CopyObjectsHere(IEnumerable<object> o)
        {
            // Items that are not ReportDBPreviewViewModel are skipped. For example, a drop of
            // [report, folder, report] makes two AddReport calls.
            foreach (var item in o)
            {
                if (item as ReportDBPreviewViewModel == null)
                    continue;

                _collection.AddReport(item as ReportDBPreviewViewModel);
            }
        }

        protected override Uri IconURI
        {
            get { return new Uri(StringLookup.A(1974701015)); }
        }

        public override string PreviewText
        {
            get
            {
                // The preview text is built by formatting the current Name into a localized
                // template.
                return string.Format(LORRIRIA.Properties.Resources.AddToCollectionPreviewTextFormat, Name);
            }
        }

        public override ReadOnlyObservableCollection<DirectoryViewModel> Children
        {
            // A report collection exposes no child folders, so this returns null rather than an
            // empty collection.
            get { return null; }
        }
    }

}
