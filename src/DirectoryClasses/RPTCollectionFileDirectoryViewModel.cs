/*
 * Lists, under one tree node, the report collection files made or opened in this session. Its two
 * menu commands show a save or open file dialog. Once the user confirms, they create or load the
 * collection and hand it to Show, which adds a node, expands this one and selects the new node.
 * The node accepts no folder or object drops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Win32;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;

namespace LORRIRIA.DirectoryClasses
{
    /// <summary>
    /// The node of the report tree under which the report collection files the user made or
    /// opened are shown. Reports are added to a collection by dropping them on it.
    /// </summary>
    public class RPTCollectionFileDirectoryViewModel : DirectoryViewModel
    {
        private readonly ObservableCollection<DirectoryViewModel> _collections = new ObservableCollection<DirectoryViewModel>();

        public RPTCollectionFileDirectoryViewModel(DirectoryViewModel parent)
            : base(parent)
        {
            Name = Properties.Resources.ReportCollections;
            InitializeCommands();
        }

        public override ReadOnlyObservableCollection<DirectoryViewModel> Children
        {
            // The list lives only in memory; each read returns a new read-only wrapper over it.
            get { return new ReadOnlyObservableCollection<DirectoryViewModel>(_collections); }
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        protected override void InitializeCommandsInternal()
        {
            // Neither command has a CanExecute test, so both are always enabled.
            _menuItems.Add(new CommandViewModel(new RelayCommand(a => NewCollection()), Properties.Resources.NewCollection));
            _menuItems.Add(new CommandViewModel(new RelayCommand(a => OpenCollection()), Properties.Resources.OpenCollection));
        }

        private void NewCollection()
        {
            var dialog = new SaveFileDialog { Filter = Properties.Resources.ReportCollectionFileFilter };
            // ShowDialog returns a nullable bool, so a cancelled or closed dialog does nothing.
            // The file name without its extension is the name passed to Create.
            if (dialog.ShowDialog() == true)
                Show(MTReportCollection.Create(dialog.FileName, Path.GetFileNameWithoutExtension(dialog.FileName)));
        }

        private void OpenCollection()
        {
            var dialog = new OpenFileDialog { Filter = Properties.Resources.ReportCollectionFileFilter };
            if (dialog.ShowDialog() == true)
                Show(MTReportCollection.Load(dialog.FileName));
        }

        private void Show(MTReportCollection collection)
        {
            var node = new ReportCollectionViewModel(collection, this);
            // Nothing checks whether the file is already shown, so opening it twice adds two
            // nodes.
            _collections.Add(node);
            IsExpanded = true;
            node.IsSelected = true;
        }

        public override bool CanCopyHere(DirectoryViewModel folder)
        {
            return false;
        }

        public override void CopyFoldersHere(IEnumerable<DirectoryViewModel> folder)
        {
            throw new NotSupportedException();
        }

        public override void CopyObjectsHere(IEnumerable<object> o)
        {
            throw new NotSupportedException();
        }
    }
}
