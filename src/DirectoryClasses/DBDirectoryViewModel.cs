/*
 * Presents a database Directory as a node in a folder tree. Child nodes are built lazily, through
 * the abstract CreateViewModelChild factory, the first time Children is read. From then on, the
 * node follows the directory's AssociationChanged and PropertyChanged events. Creating, renaming
 * and moving folders are sent to MTDB, but child nodes are added or removed only in the
 * AssociationChanged handler. That handler runs its work on the application dispatcher, so changes
 * raised on any thread reach the collection on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using LORRIRIA.Security;
using MTC.Security.LicenseValidation;
using System.Windows.Threading;
using System.Threading;


namespace LORRIRIA.DirectoryClasses
{
    public abstract class DBDirectoryViewModel : DirectoryViewModel, IDragPreviewImage
    {
        /// <summary>
        /// Stays null until Children is first read, and the directory event handlers are subscribed
        /// at that same moment.
        /// </summary>
        protected ObservableCollection<DirectoryViewModel> _children;
        protected Directory _directory;

        public DBDirectoryViewModel(Directory directory, DirectoryViewModel parent)
            : base(parent)
        {
            _directory = directory;
        }

        #region Create / Delete (NEW CS)
        private CommandViewModel _AddFolderCommand;
        public CommandViewModel AddFolderCommand
        {
            get
            {
                return _AddFolderCommand;
            }
            set
            {
                if (value == _AddFolderCommand)
                    return;

                _AddFolderCommand = value;
                OnPropertyChanged("AddFolderCommand");
            }
        }

        protected override void InitializeCommandsInternal()
        {
            base.InitializeCommandsInternal();

            // The command evaluates CanAddFolder each time, so trial expiry disables New Folder
            // without rebuilding the command.
            AddFolderCommand = new CommandViewModel(new MTControls.Helpers.RelayCommand(AddFolder, nullObj => CanAddFolder)
                , LORRIRIA.Properties.Resources.NewFolder);


            LocalizationHelpers.BindLocalizedStringToObject(AddFolderCommand, "NewFolder", "Name");

            // Index 0 puts New Folder ahead of the menu items added by the base class.
            _menuItems.Insert(0, AddFolderCommand);
        }

        private void AddFolder(object nullObj)
        {
            // No child node is added here; the new node appears when the directory's Add
            // notification reaches Children_AssociationChanged.
            MTDB.CreateFolder(_directory, LORRIRIA.Properties.Resources.NewFolder);
            // Deselects this node so that the new child, selected in the Add handler, becomes the
            // only selection.
            IsSelected = false;
        }

        #endregion Create / Delete (NEW CS)

        public Directory Directory
        {
            get { return _directory; }
        }

        public override string Name
        {
            get
            {
                return _directory.Name;
            }
            set
            {
                if (_directory.Name != value)
                {
                    _directory.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        void _directory_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                OnPropertyChanged("Name");
            }
        }

        void Children_AssociationChanged(object sender, CollectionChangeEventArgs e)
        {
            // This is captured before BeginInvoke because the delegate always runs on the UI
            // thread. For example, a child added by a background refresh is shown but not
            // selected.
            var originatedFromUiThread = Dispatcher.FromThread(Thread.CurrentThread) != null;
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                switch (e.Action)
                {
                    case CollectionChangeAction.Add:
                        var newViewModel = CreateViewModelChild(e.Element as Directory);
                        _children.Add(newViewModel);
                        IsExpanded = true;
                        if (originatedFromUiThread)
                        {
                            newViewModel.IsSelected = true;
                        }
                        break;
                    case CollectionChangeAction.Remove:
                        // First throws if no child wraps the removed directory, so this relies on
                        // every child in _children being a DBDirectoryViewModel.
                        var vm = _children.OfType<DBDirectoryViewModel>().First(a => a._directory == e.Element);
                        _children.Remove(vm);
                        break;
                    // Refresh notifications are ignored, so the existing child nodes are kept
                    // unchanged.
                    case CollectionChangeAction.Refresh:
                        break;
                }
            }));
        }

        public override ReadOnlyObservableCollection<DirectoryViewModel> Children
        {
            get
            {
                if (_children == null)
                {
                    // Reloads the directory from the database before its children are read, only
                    // when the directory allows loading.
                    if (_directory.CanLoadChildren())
                    {
                        MTDB.RefreshDir(_directory);
                    }

                    _children = new ObservableCollection<DirectoryViewModel>(
                        (from child in _directory.Children
                         select CreateViewModelChild(child)
                        ).ToList());

                    // The null check on _children means these handlers are subscribed once per
                    // instance.
                    _directory.Children.AssociationChanged += Children_AssociationChanged;
                    _directory.PropertyChanged += _directory_PropertyChanged;
                }
                // A new read-only wrapper is returned on each read, but each wrapper views the
                // same live collection.
                return new ReadOnlyObservableCollection<DirectoryViewModel>(_children);
            }
        }

        protected override void CompleteNameEdit()
        {
            // By this point Name has already been written to the directory through the setter, and
            // this call stores it in the database.
            MTDB.RenameFolder(_directory, Name);
        }

        protected abstract DBDirectoryViewModel CreateViewModelChild(Directory child);

        public virtual bool IsRecycleBin { get { return false; } }

        public virtual bool IsRoot { get { return false; } }

        public virtual bool CanAddFolder { get { return !Secure.IsTrialExpired; } }

        public virtual bool CanDeleteFolder
        {
            get
            {
                if (_directory.IsReadOnly) return false;
                return !Secure.IsTrialExpired;

            }
        }

        /// <summary>
        /// Static, so one 256-pixel icon is loaded once and shared by every instance.
        /// </summary>
        private static ImageSource _previewImage;
        public ImageSource PreviewImage
        {
            get
            {
                if (_previewImage == null)
                {
                    _previewImage = Helpers.GetAutoSizeIcon(
                        new Uri("pack://application:,,,/LORRIRIA_icons.ico", UriKind.Absolute), 256);
                }
                return _previewImage;
            }
        }

        public string PreviewName
        {
            get { return Name; }
        }

        public MainWindow MainWindowRef
        {
            get
            {
                return Application.Current.MainWindow as MainWindow;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                // A null directory is reported as read-only.
                if (_directory == null) return true;
                return _directory.IsReadOnly;
            }
        }

        #region NEW CS

        public override void CopyFoldersHere(IEnumerable<DirectoryViewModel> folders)
        {
            foreach (var folder in folders)
            {
                // Each folder is moved under this directory. The cast throws if any item is not a
                // DBDirectoryViewModel.
                MTDB.MoveFolder(((DBDirectoryViewModel)folder).Directory, _directory);
            }
        }

        #endregion NEW CS

    }
}
