/*
 * Serves as the base view model for nodes in a directory tree: each node holds its parent link,
 * its selection, expansion and rename state, a lazily loaded icon and a context-menu command list.
 * Expanding a node expands its ancestors in turn, and indentation grows by ICON_OFFSET per level.
 * Single-item copies are wrapped in one-element arrays and passed to abstract bulk methods that
 * subclasses implement. CanCopyHere refuses read-only sources, self-drops, drops into the current
 * parent and drops into the source's own subtree. Menu commands are built on the first
 * InitializeCommands call only.
 */
using System;

using System.Collections.Generic;

using System.Collections.ObjectModel;


using System.Diagnostics;

using System.Diagnostics.CodeAnalysis;




using System.Windows.Media;

using System.Windows.Media.Imaging;

using MTControls.Helpers;

using LORRIRIA.Helper_Classes;

using LORRIRIA.Properties;

namespace LORRIRIA.DirectoryClasses
{
    #region DirectoryViewModel

    /// <summary>
	/// Base class for all DirectoryViewModel classes.
	/// </summary>
	[DebuggerDisplay("DirectoryViewModel: {Name}")]
    public abstract class DirectoryViewModel : ViewModelCBBase, IAcceptDragPreviews
	{
		#region Fields
		/// <summary>
		/// Indentation added per tree level by Offset.
		/// </summary>
		protected const int ICON_OFFSET = 6;

        /// <summary>
        /// Null for a root node, which ends the upward walks in IsExpanded, Offset and HasParent.
        /// </summary>
        DirectoryViewModel _parent;
        bool _initialized;
        bool _isSelected;
        bool _isExpanded;
        string _Name;
        bool _isInEditMode;
        /// <summary>
        /// Set on the first Icon read and never cleared in this class, so a later IconURI change is
        /// not picked up.
        /// </summary>
        ImageSource _cachedIcon;

        /// <summary>
        /// Filled by InitializeCommandsInternal; subclasses can append their own commands after the
        /// base ones.
        /// </summary>
        protected ObservableCollection<CommandViewModel> _menuItems =
            new ObservableCollection<CommandViewModel>();
		#endregion // Fields

		#region Constructor

		public DirectoryViewModel(DirectoryViewModel parent)
		{
            _parent = parent;
        }
		#endregion // Constructor

        #region Properties
        public ReadOnlyObservableCollection<CommandViewModel> MenuItems
        {
            // A new read-only wrapper is made on each read, but it still shows later additions to
            // _menuItems.
            get { return new ReadOnlyObservableCollection<CommandViewModel>(_menuItems); }
        }

        public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value == _isExpanded)
                    return;

                _isExpanded = value;

                // Only expanding propagates upward; collapsing leaves ancestors open. The
                // recursion stops at the first ancestor already expanded, because its setter
                // returns early.
                if (_isExpanded)
                {
                    if (_parent != null)
                        _parent.IsExpanded = true;
                }
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets the items contained in the parent ViewModel.
        /// In the case of the <see cref="FolderViewModel"/>, it returns the child Folders and then the child objects.
        /// </summary>
        public virtual ReadOnlyObservableCollection<DirectoryViewModel> Children
        {
            // Nodes that have children must override this, or binding to it throws.
            get { throw new NotSupportedException(); }
        }

        public virtual string Name
        {
            get { return _Name; }
            set
            {
                if (value == _Name)
                    return;

                _Name = value;

                OnPropertyChanged("Name");
            }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                if (value != _isInEditMode)
                {
                    _isInEditMode = value;
                    // Leaving edit mode commits the rename before the change is announced;
                    // entering edit mode only raises the notification.
                    if (!_isInEditMode)
                    {
                        CompleteNameEdit();
                    }
                    OnPropertyChanged("IsInEditMode");
                }
            }
        }

        virtual protected void CompleteNameEdit()
        {
        }
        public virtual ImageSource Icon
        {
            get
            {
                if (_cachedIcon == null)
                {
                    var uri = this.IconURI;
                    // The match is case-sensitive, so a path ending in "ICO" goes through
                    // BitmapFrame instead of the 16-pixel icon helper.
                    if (uri.AbsolutePath.EndsWith("ico"))
                    {
                        _cachedIcon = Helpers.GetAutoSizeIcon(uri, 16);
                    }
                    else
                    {
                        _cachedIcon = BitmapFrame.Create(uri);
                    }
                }
                return _cachedIcon;
            }
        }

        virtual protected Uri IconURI
        {
            get
            {
                return new Uri("pack://application:,,,/Images/icons8-Folder-16.png", UriKind.Absolute);
            }
        }

        public virtual bool CanRenameFolder
        {
            get { return false; }
        }

        public virtual int Offset
        {
            // Root is 0, a child 6 and a grandchild 12.
            get { return _parent == null ? 0 : _parent.Offset + ICON_OFFSET; }
        }
        public virtual bool IsReadOnly { get { return false; } }
		#endregion // Properties

        #region Public Methods
        public virtual void CopyFolderHere(DirectoryViewModel folder)
        {
            CopyFoldersHere(new DirectoryViewModel[] { folder });
        }

        public virtual void CopyObjectHere(Object o)
        {
            CopyObjectsHere(new Object[] { o });
        }

        public abstract void CopyFoldersHere(IEnumerable<DirectoryViewModel> folder);

        public abstract void CopyObjectsHere(IEnumerable<Object> o);

        /// <summary>
        /// Here this is the drop target and folder is the node being copied.
        /// </summary>
        public virtual bool CanCopyHere(DirectoryViewModel folder)
        {
            if (folder.IsReadOnly)
                return false;

            // The folder already sits directly inside this target.
            if (folder._parent == this)
                return false;

            if (this == folder)
                return false;

            // Copying a folder into one of its own descendants would make a cycle, so any ancestor
            // match refuses it.
            return !HasParent(folder);
        }

        public virtual bool CanCopyHere(Object o)
        {
            return false;
        }

        /// <summary>
        /// Walks up one parent at a time, comparing each with ==, and returns false once the root
        /// is passed without a match.
        /// </summary>
        protected bool HasParent(DirectoryViewModel parent)
        {
            if (this._parent == null)
            {
                return false;
            }

            if (this._parent == parent)
            {
                return true;
            }

            return _parent.HasParent(parent);
        }
        #endregion // Public Methods

        #region IAcceptDragPreviews
        public virtual string PreviewText
        {
            get { return string.Format(Resources.MoveToFolderPreviewTextFormat, this.Name); }
        }
        #endregion // IAcceptDragPreviews

        #region Command Initializing
        internal virtual void InitializeCommands()
        {
            // Without this guard, each extra call would add a duplicate Rename entry to the menu.
            if (_initialized)
                return;

            InitializeCommandsInternal();

            _initialized = true;
        }

        protected virtual void InitializeCommandsInternal()
        {
            // Invoking it only sets IsInEditMode; the rename itself is committed later, when edit
            // mode is left. It can run only while the node is not read-only.
            var renameCommand = new CommandViewModel(
                new RelayCommand(nullObj => IsInEditMode = true,
                    nullObj2 => !IsReadOnly), Resources.RenameFolder);

            LocalizationHelpers.BindLocalizedStringToObject(renameCommand, "Header", "Name");

            _menuItems.Add(renameCommand);
        }
        protected override void InitializeCommandBindings()
        {
        }

        #endregion
    }
    #endregion
}
