// Stand-in for MTControls.ViewModels.SelectedItemVM and SelectedItemCollectionVM (the maker's
// control library, not available): items that can be selected, and a list of them.
using System.Collections.ObjectModel;
using MTCommon;

namespace MTControls.ViewModels
{
    public class SelectedItemVM<T> : NotifyPropertyChangedBase
    {
        private bool _isSelected;
        private T _item;

        public T Item
        {
            get { return _item; }
            set
            {
                _item = value;
                OnPropertyChanged("Item");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }

    public class SelectedItemCollectionVM<T> : ObservableCollection<SelectedItemVM<T>>
    {
        /// <summary>
        /// The container an item is listed in.
        /// </summary>
        protected virtual SelectedItemVM<T> GetItemContainer(T item)
        {
            return new SelectedItemVM<T> { Item = item };
        }
    }
}
