/*
 * Two special directory views over reports. The recycle bin offers emptying and restoring deleted
 * reports, and rejects open, move, save-to-file and subfolders. The search results view holds an
 * assigned SearchReports collection and exposes it as Reports instead of reading a directory.
 * Recycle bin commands are enabled only when the trial has not expired, the user has the
 * MoveDeleteReports permission, and there is something to act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORRIRIA.Database;
using LORRIRIA.Security;
using System.Windows;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using MTControls.Helpers;
using System.Collections.ObjectModel;

namespace LORRIRIA.DirectoryClasses
{
    #region RPTRecycleViewModel
    public partial class RPTRecycleDirectoryViewModel : RPTDirectoryViewModel
    {
        /// <summary>
        /// Builds two bin-level menu commands and a separate set of commands for the selected
        /// reports.
        /// </summary>
        protected override void InitializeCommandsInternal()
        {
            // Both Empty and Restore-all use CanEmpty, so each is disabled while the bin holds no
            // reports and no children.
            CommandViewModel emptyDeletedItems = new CommandViewModel(new RelayCommand(val => PermanentDelete(), val => CanEmpty), Resources.EmptyDeletedItems);
            emptyDeletedItems.BindLocalizedStringToObject(OptionsRes.EmptyDeletedItemsPropertyName, SharedRes.BinContextMenuGroupName);
            CommandViewModel restoreDeleted = new CommandViewModel(new RelayCommand(val => Restore(), val => CanEmpty), Resources.RestoreDeletedItems);
            restoreDeleted.BindLocalizedStringToObject(OptionsRes.RestoreDeletedItemsPropertyName, SharedRes.BinContextMenuGroupName);

            _menuItems.Add(emptyDeletedItems);
            _menuItems.Add(restoreDeleted);

            // Only selected items that are ReportDBPreviewViewModel are restored; OfType drops any
            // other selected entries.
            CommandViewModel restore = new CommandViewModel(new RelayCommand(val => MTDB.RestoreDeletedReports(SelectedSets.OfType<ReportDBPreviewViewModel>().Select(a => a.Report).ToArray()), CanRestore), LORRIRIA.Properties.Resources.Restore);
            restore.BindLocalizedStringToObject(OptionsRes.RestorePropertyName, SharedRes.BinContextMenuGroupName);
            // The per-report commands are restore-selected plus the inherited
            // DeleteReportsCommand.
            _childCommands = new CommandsViewModel(new CommandViewModel[] { restore, DeleteReportsCommand });
        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            // The bin never has subfolders, so any attempt to build a child view model throws.
            throw new NotImplementedException(ExceptionsRes.RecycleBinsCannotHaveSubfolders);
        }

        protected override bool Open_CanExecute(object obj)
        {
            return false;
        }

        protected override bool Move_CanExecute(object obj)
        {
            return false;
        }

        protected override bool SaveToFile_CanExecute(object obj)
        {
            return false;
        }

        /// <summary>
        /// Dropping folders on the bin moves each one to the recycle bin instead of copying it;
        /// every folder must be an RPTDirectoryViewModel or the cast throws.
        /// </summary>
        public override void CopyFoldersHere(IEnumerable<DirectoryViewModel> folders)
        {
            foreach (DirectoryViewModel dir in folders)
                MTDB.MoveReportFolderToRecycleBin(((RPTDirectoryViewModel)dir).Directory);
        }

        protected override Uri IconURI
        {
            get { return new Uri("pack://application:,,,/Images/Reports/trash_empty_32.png", UriKind.Absolute); }
        }

        public override bool IsRecycleBin { get { return true; } }

        public override bool CanAddFolder { get { return false; } }

        public override string PreviewText { get { return Resources.DeletePreviewText; } }

        private void PermanentDelete()
        {
            // The bin is emptied only when the user answers Yes; No leaves it unchanged.
            if (MessageBox.Show(Resources.PermDeleteConfirmation, Resources.AreYouSure, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                MTDB.EmptyDeletedReports();
        }

        private bool CanEmpty
        {
            get
            {
                // True only when the trial is active, the user has the permission, and the bin
                // holds at least one report or child folder.
                return (Secure.IsTrialExpired == false && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteReports) && (Reports.Count > 0 || Children.Count > 0));
            }
        }

        private void Restore()
        {
            // Called with no arguments, unlike the restore-selected command, which passes the
            // selected reports.
            MTDB.RestoreDeletedReports();
        }

        private bool CanRestore(object a)
        {
            // Also requires at least one selected item.
            return (Secure.IsTrialExpired == false && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteReports) && SelectedSets.Count > 0);
        }
    }
    #endregion RPTRecycleViewModel

    #region RPTSearchResultsViewModel
    public partial class RPTSearchResultsViewModel : RPTDirectoryViewModel
    {
        private string _Name;
        private ObservableCollection<ReportDBPreviewViewModel> _SearchReports;

        public CommandsViewModel ChildCommands { get { return _childCommands; } }

        public override string Name
        {
            get { return _Name; }
            set
            {
                // The event is raised only when the name actually changes.
                if (value != _Name)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            throw new NotImplementedException(ExceptionsRes.CannotHaveChildren);
        }

        public override bool CanAddFolder { get { return false; } }

        /// <summary>
        /// This hides the base Directory rather than overriding it, so null is seen only through a
        /// reference typed as this class.
        /// </summary>
        public new DSDirectory Directory { get { return null; } }

        public ObservableCollection<ReportDBPreviewViewModel> SearchReports
        {
            get { return _SearchReports; }
            set
            {
                if (value != _SearchReports)
                {
                    _SearchReports = value;
                    OnPropertyChanged("SearchReports");
                    // Reports is built from SearchReports, so both changes are announced.
                    OnPropertyChanged("Reports");
                }
            }
        }

        /// <summary>
        /// A new read-only wrapper is made on each read; SearchReports must be set first, because
        /// the wrapper constructor rejects null.
        /// </summary>
        public override ReadOnlyObservableCollection<ReportDBPreviewViewModel> Reports { get { return new ReadOnlyObservableCollection<ReportDBPreviewViewModel>(_SearchReports); } }

        /// <summary>
        /// Nothing can be copied into search results.
        /// </summary>
        public override bool CanCopyHere(DirectoryViewModel folder)
        {
            return false;
        }
    }
    #endregion
}
