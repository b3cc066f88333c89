/*
 * Generic view model behind an item-management dialog, keeping an ordered collection of item view
 * models, a selection, and add, remove and move commands. The constructor finds by reflection each
 * concrete type in TItem's assembly that is TItem or derives from it, and keeps one sorted
 * instance of each as a template. Adding creates fresh instances of the chosen template types.
 * Derived classes supply the texts and the wrapping view model, and can react through the Process
 * hooks, which run before Items itself changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MTCommon;
using System.Collections.ObjectModel;
using System.Windows;
using MTControls.Helpers;
using System.Windows.Controls;

namespace LORRIRIA.Reports
{
    public abstract class ItemManagementVM<TItem> : NotifyPropertyChangedBase, ISelectedItem<MTControls.ViewModels.ViewModelBase<TItem>>, ISelectedVM<TItem>,
        IDisposable, IAddRemove where TItem : class, IComparable
    {
        private readonly IEnumerable<TItem> _allAvailableItems;
        private readonly string _displayMemberPath;
        private readonly bool _canRearrange;

        private readonly RelayCommand _addCommand, _removeCommand, _moveUpCommand, _moveDownCommand;
        private readonly ObservableCollection<MTControls.ViewModels.ViewModelBase<TItem>> _items = new ObservableCollection<MTControls.ViewModels.ViewModelBase<TItem>>();
        
        private MTControls.ViewModels.ViewModelBase<TItem> _selectedItem;
        /// <summary>
        /// Position of SelectedItem in Items; set by the SelectedItem setter and by Move, and read
        /// by the move commands.
        /// </summary>
        private int _selectedIndex;

        public abstract string DialogTitle { get; }
        public abstract string ItemListHeaderText { get; }
        public abstract string PropertiesHeaderText { get; }

        public abstract string SelectionDialogTitle { get; }
        public abstract string NoneAddedText { get; }
        public abstract string NoneSelectedText { get; }

        protected abstract MTControls.ViewModels.ViewModelBase<TItem> GetItemVM(TItem item);

        protected ItemManagementVM(string displayMemberPath, bool canRearrange = false)
        {
            // Each type is created through a public constructor taking no arguments, so a type
            // without one makes CreateInstance throw here; Sort uses TItem's IComparable and fixes
            // the order passed to the selection dialog.
            var availableItems = new List<TItem>(from type in Assembly.GetAssembly(typeof(TItem)).GetTypes()
                                                 where (type == typeof(TItem) || type.IsSubclassOf(typeof(TItem))) && !type.IsAbstract
                                                 select Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, 
                                                        null, System.Threading.Thread.CurrentThread.CurrentCulture) as TItem);
            availableItems.Sort();
            _allAvailableItems = availableItems;
            _displayMemberPath = displayMemberPath;
            _canRearrange = canRearrange;
          
            _addCommand = new RelayCommand(DoAdd, CanAdd);
            _removeCommand = new RelayCommand(DoRemove, CanRemove);
            _moveUpCommand = new RelayCommand(DoMoveUp, CanMoveUp);
            _moveDownCommand = new RelayCommand(DoMoveDown, CanMoveDown);
        }

        bool _addOnLoad;

        public bool AddOnLoad
        {
            get { return _addOnLoad; }
            set { _addOnLoad = value; }
        }

        public RelayCommand AddCommand
        {
            get { return _addCommand; }
        }

        public RelayCommand RemoveCommand
        {
            get { return _removeCommand; }
        }

        public RelayCommand MoveUpCommand
        {
            get { return _moveUpCommand; }
        }

        public RelayCommand MoveDownCommand
        {
            get { return _moveDownCommand; }
        }

        public MTControls.ViewModels.ViewModelBase<TItem> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value) return;
                _selectedItem = value;
                // IndexOf gives -1 when the value is null or not in Items.
                _selectedIndex = Items.IndexOf(_selectedItem);
                OnPropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<MTControls.ViewModels.ViewModelBase<TItem>> Items
        {
            get { return _items; }
        }

        public string DisplayMemberPath
        {
            get { return _displayMemberPath; }
        }

        public bool CanRearrange
        {
            get { return _canRearrange; }
        }

        protected virtual bool CanAdd(object obj)
        {
            return true;
        }

        private void DoAdd(object obj)
        {
            List<TItem> newItems = new List<TItem>();
            // A choice dialog appears only when more than one type is available; otherwise the one
            // available type is added, even where TItem itself is abstract.
            if (_allAvailableItems.Count() > 1)
            {
                ///Attempt to get the ItemManagementDialog from the Arguments.
                Window owner = obj as Window;
                LORRIRIA.Controls.ListSelectionDialog selectionDialog = new LORRIRIA.Controls.ListSelectionDialog(_allAvailableItems.Select(a => (object)a), SelectionDialogTitle);
                selectionDialog.Owner = owner;
                if (selectionDialog.ShowDialog() == true)
                {
                    foreach (var o in selectionDialog.SelectedItems)
                        newItems.Add(o as TItem);
                }
            }
            else
                newItems.AddRange(_allAvailableItems);

            // Each chosen template only supplies a type: CreateNewItem builds a fresh object, and
            // ProcessAddItem sees it before it is wrapped and added. If nothing is chosen or
            // available, selection moves to the current last item.
            foreach (var template in newItems)
            {
                var item = CreateNewItem(template);
                ProcessAddItem(item);
                var newItem = GetItemVM(item);
                
                Items.Add(newItem);
                
            }

            //we want to have the newest one to be selected...
            SelectedItem = Items.LastOrDefault();
        }

        protected virtual TItem CreateNewItem(TItem selectedItem)
        {
            // Uses the template's runtime type, so the new object is of the chosen subclass, built
            // with its parameterless constructor and carrying none of the template's state.
            return Activator.CreateInstance(selectedItem.GetType()) as TItem;
        }

        protected virtual bool CanRemove(object obj)
        {
            return SelectedItem != null;
        }


        private void DoRemove(object obj)
        {
            var itemToRemove = SelectedItem;
            // The index is read before removal so that the item moving into that slot can be
            // selected next; ProcessRemoveItem receives the wrapped TItem while its view model is
            // still in Items.
            int indexToRemove = Items.IndexOf(SelectedItem);
            ProcessRemoveItem(itemToRemove.Item);
            Items.Remove(itemToRemove);
            if (itemToRemove is IDisposable)
                (itemToRemove as IDisposable).Dispose();
            // Example: with A, B, C, removing C at index 2 leaves two items, so B, now last, is
            // selected; removing A selects B, now at index 0; removing the only item selects null.
            if ((indexToRemove > Items.Count - 1) || (Items.Count == 0))
                SelectedItem = Items.LastOrDefault();
            else
                SelectedItem = Items[indexToRemove];
        }

        private bool CanMoveUp(object obj)
        {
            return (SelectedItem != null) && (_selectedIndex > 0);
        }

        private void DoMoveUp(object obj)
        {            
            Move(-1);
        }

        private bool CanMoveDown(object obj)
        {
            return (SelectedItem != null) && (_selectedIndex < Items.Count - 1);
        }

        private void DoMoveDown(object obj)
        {
            Move(+1);            
        }

        private void Move(int modifier)
        {
            // The index is updated by hand because Items.Move keeps the same SelectedItem
            // reference and so never runs its setter. Example: with A, B, C and B selected at 1,
            // moving down calls ProcessMove(1, 2) and leaves A, C, B with index 2.
            int oldIndex = _selectedIndex;
            _selectedIndex = _selectedIndex + modifier;
            ProcessMove(oldIndex, _selectedIndex);
            Items.Move(oldIndex, _selectedIndex);
        }

        protected virtual void ProcessAddItem(TItem item)
        {
        }

        protected virtual void ProcessRemoveItem(TItem item)
        {
        }

        protected virtual void ProcessMove(int oldIndex, int newIndex)
        {
        }

        public void Dispose()
        {
            // Disposes every item view model that implements IDisposable but leaves them all in
            // Items.
            foreach (var vm in Items)
            {
                if (vm is IDisposable)
                    (vm as IDisposable).Dispose();
            }
        }
    }
}
