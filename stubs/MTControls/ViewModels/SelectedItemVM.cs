// Stand-in for MTControls.ViewModels.SelectedItemVM and SelectedItemCollectionVM (the maker's
// control library, not available): an item of a list, and a list of them, whose subclasses say in
// GetItemContainer what each item is listed in.
using System.Collections.ObjectModel;
using MTCommon;

namespace MTControls.ViewModels
{
    public class SelectedItemVM<T> : NotifyPropertyChangedBase
    {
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
    }

    public abstract class SelectedItemCollectionVM<T> : ObservableCollection<SelectedItemVM<T>>
    {
        /// <summary>
        /// The container an item is listed in.
        /// </summary>
        protected abstract SelectedItemVM<T> GetItemContainer(T item);
    }
}
