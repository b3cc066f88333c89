/*
 * Shows one dataset folder in the tree and the rows of its dataset grid. Create picks the view
 * model kind from the folder's type and is used again for each child folder. The constructor's
 * InitializeCommands builds the row commands into _childCommands, which every row made by Datasets
 * shares. The Datasets list is loaded once from the folder's entity collection and then follows
 * its AssociationChanged events. SelectedSets, filled by the grid, is what the open, delete, move
 * and add-to-report commands act on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using MTControls.Helpers;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Security;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// A folder of the dataset tree: its subfolders, its datasets (the rows of the dataset grid)
    /// and the commands for the selected ones (open, add to the current report, delete).
    /// </summary>
    public class DSDirectoryViewModel : DBDirectoryViewModel
    {
        protected CommandsViewModel _childCommands;
        private ObservableCollection<DatasetPreviewViewModel> _datasets;
        private CommandViewModel _deleteDatasetsCommand;

        public DSDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(directory, parent)
        {
            InitializeCommands();
        }

        /// <summary>
        /// The view model of the folder: the special folders get their own kinds.
        /// </summary>
        public static DSDirectoryViewModel Create(Directory directory, DirectoryViewModel parent)
        {
            // Any folder that isn't one of the three special kinds gets the plain view model.
            if (directory is DSHiddenRoot)
                return new DSHiddenRootDirectoryViewModel(directory, parent);
            if (directory is DSRecycleDirectory)
                return new DSRecycleDirectoryViewModel(directory, parent);
            if (directory is DSSearchDirectory)
            {
                var search = new DSSearchResultsViewModel(directory, parent);
                search.Name = directory.Name;
                // A search folder starts with an empty result list.
                search.SearchSets = new ObservableCollection<DatasetPreviewViewModel>();
                return search;
            }
            return new DSDirectoryViewModel(directory, parent);
        }

        public new DSDirectory Directory
        {
            get { return (DSDirectory)_directory; }
        }

        /// <summary>The rows the user selected in the dataset grid.</summary>
        public ObservableCollection<DatasetPreviewViewModel> SelectedSets { get; } = new ObservableCollection<DatasetPreviewViewModel>();

        /// <summary>
        /// The folder's datasets, loaded on first read and kept in step with the folder.
        /// </summary>
        public virtual ReadOnlyObservableCollection<DatasetPreviewViewModel> Datasets
        {
            get
            {
                if (_datasets == null)
                {
                    // Reloads from the database only when the folder says it can; otherwise the
                    // rows come from whatever the entity collection already holds.
                    if (Directory.CanLoadDatasets())
                        MTDB.RefreshDir(Directory);

                    _datasets = new ObservableCollection<DatasetPreviewViewModel>(Directory.Datasets.Select(a => new DatasetPreviewViewModel(a, _childCommands)));
                    // Subscribed just once, because this block runs only while _datasets is null.
                    Directory.Datasets.AssociationChanged += Datasets_AssociationChanged;
                }
                // Each read returns a new read-only wrapper over the same list, so adds and
                // removes show through every wrapper handed out.
                return new ReadOnlyObservableCollection<DatasetPreviewViewModel>(_datasets);
            }
        }

        private void Datasets_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            var dataset = e.Element as Dataset;
            // Only Add and Remove are handled; a Refresh action leaves the rows as they are.
            if (e.Action == CollectionChangeAction.Add)
                _datasets.Add(new DatasetPreviewViewModel(dataset, _childCommands));
            else if (e.Action == CollectionChangeAction.Remove)
            {
                // First throws if no row holds the removed dataset. The row is also dropped from
                // SelectedSets, so the commands stop acting on it.
                var row = _datasets.First(a => a.Dataset == dataset);
                _datasets.Remove(row);
                SelectedSets.Remove(row);
            }
        }

        /// <summary>
        /// Deletes the selected datasets after the user confirms: to the recycle bin, or for good
        /// from the recycle bin.
        /// </summary>
        public CommandViewModel DeleteDatasetsCommand
        {
            get
            {
                if (_deleteDatasetsCommand == null)
                {
                    // Built once and cached, so the menu of every row shares this one command. The
                    // selection is copied to an array when the command runs.
                    _deleteDatasetsCommand = new CommandViewModel(new RelayCommand(
                        a => UIResponseHelpers.ConfirmDatasetDelete(SelectedSets.Select(b => b.Dataset).ToArray(), IsRecycleBin),
                        a => !Secure.IsTrialExpired && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteDatasets) && SelectedSets.Count > 0),
                        Properties.Resources.Delete);
                }
                return _deleteDatasetsCommand;
            }
        }

        /// <summary>
        /// Moves the selected datasets to the folder it is run with (a drop on a folder).
        /// </summary>
        public RelayCommand MoveCommand
        {
            // A new command is made on each read. Its parameter must be a DirectoryViewModel, and
            // the target receives a snapshot of the selection.
            get { return new RelayCommand(a => ((DirectoryViewModel)a).CopyObjectsHere(SelectedSets.ToArray()), Move_CanExecute); }
        }

        protected override void InitializeCommandsInternal()
        {
            base.InitializeCommandsInternal();

            var deleteFolder = new CommandViewModel(new RelayCommand(a => MTDB.MoveDSFolderToRecycle(Directory), a => CanDeleteFolder), Properties.Resources.Delete);
            _menuItems.Add(deleteFolder);

            // Each selected dataset is fetched again by its DatasetID before opening, rather than
            // the row's own entity being passed on.
            var open = new CommandViewModel(new RelayCommand(a => MainWindowRef.OpenDatasets(SelectedSets.Select(b => MTDB.GetDatasetByID(b.Dataset.DatasetID))), CanOpen), Properties.Resources.Open);
            // The command's parameter is cast to the MTReport that the datasets are added to.
            var addToReport = new OpenReportsCommandViewModel(a =>
            {
                foreach (var set in SelectedSets)
                    ((Reports.MTReport)a).AddDataset(MTDB.GetDatasetByID(set.Dataset.DatasetID));
            });
            // Must be set before Datasets is first read, since every row is built with it.
            _childCommands = new CommandsViewModel(open, addToReport, DeleteDatasetsCommand);
        }

        protected override DBDirectoryViewModel CreateViewModelChild(Directory child)
        {
            return Create(child, this);
        }

        protected virtual bool CanOpen(object sender)
        {
            // Unlike delete and move, opening needs no permission, only that the trial hasn't
            // expired and something is selected.
            return !Secure.IsTrialExpired && SelectedSets.Count > 0;
        }

        protected virtual bool Move_CanExecute(object obj)
        {
            return !Secure.IsTrialExpired && Secure.CurrentUserHasPermission(UserPermissions.MoveDeleteDatasets) && SelectedSets.Count > 0;
        }

        public override bool CanCopyHere(object o)
        {
            // Only dataset rows can be dropped here, and never into a search results folder.
            return o is DatasetPreviewViewModel && !(Directory is DSSearchDirectory);
        }

        public override void CopyObjectsHere(IEnumerable<object> o)
        {
            // Cast throws on any item that isn't a DatasetPreviewViewModel.
            MTDB.MoveDatasets(o.Cast<DatasetPreviewViewModel>().Select(a => a.Dataset).ToArray(), Directory);
        }
    }
}
