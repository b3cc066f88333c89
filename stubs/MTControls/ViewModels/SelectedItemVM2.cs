// Stand-in for MTControls.ViewModels.SelectedItemVM2, SelectedItemCollectionVM2 and
// SelectedItemChangedEventArgs (the maker's control library, not available): items to select
// from a list, which tells when one is selected or deselected, and follows the list it was made
// over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using MTCommon;

namespace MTControls.ViewModels
{
    public class SelectedItemVM2<T> : NotifyPropertyChangedBase
    {
        private bool _isSelected;

        public SelectedItemVM2(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }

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

    public class SelectedItemChangedEventArgs<T> : EventArgs
    {
        public SelectedItemChangedEventArgs(T item)
        {
            Item = item;
        }

        /// <summary>The item selected or deselected.</summary>
        public T Item { get; private set; }
    }

    /// <summary>
    /// Items to select from; made over a collection, it follows the collection as items come and
    /// go.
    /// </summary>
    public class SelectedItemCollectionVM2<T> : IEnumerable<SelectedItemVM2<T>>, INotifyCollectionChanged
    {
        private readonly ObservableCollection<SelectedItemVM2<T>> _items = new ObservableCollection<SelectedItemVM2<T>>();

        public SelectedItemCollectionVM2(ObservableCollection<T> items)
            : this(items.Select(i => new SelectedItemVM2<T>(i)))
        {
            items.CollectionChanged += Items_CollectionChanged;
        }

        public SelectedItemCollectionVM2(IEnumerable<SelectedItemVM2<T>> items)
        {
            foreach (SelectedItemVM2<T> item in items)
                Add(item);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { _items.CollectionChanged += value; }
            remove { _items.CollectionChanged -= value; }
        }

        private void Add(SelectedItemVM2<T> item)
        {
            _items.Add(item);
            item.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "IsSelected")
                    SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs<SelectedItemVM2<T>>((SelectedItemVM2<T>)s));
            };
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
                _items.Clear();
            foreach (T item in e.OldItems?.Cast<T>() ?? Enumerable.Empty<T>())
                _items.Remove(_items.First(i => EqualityComparer<T>.Default.Equals(i.Item, item)));
            foreach (T item in e.NewItems?.Cast<T>() ?? Enumerable.Empty<T>())
                Add(new SelectedItemVM2<T>(item));
        }

        public IEnumerator<SelectedItemVM2<T>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public event EventHandler<SelectedItemChangedEventArgs<SelectedItemVM2<T>>> SelectedItemChanged;

        public ObservableCollection<SelectedItemVM2<T>> Items
        {
            get { return _items; }
        }

        public IEnumerable<SelectedItemVM2<T>> SelectedItemVMs
        {
            get { return _items.Where(i => i.IsSelected); }
        }

        public IEnumerable<T> SelectedItems
        {
            get { return SelectedItemVMs.Select(i => i.Item); }
        }

        public void DeselectAll()
        {
            foreach (SelectedItemVM2<T> item in _items)
                item.IsSelected = false;
        }
    }
}
