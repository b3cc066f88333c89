// Stand-in for MTControls.ViewModels.SelectedItemCollectionVM2 (the maker's control library, not
// available): a selectable view of a collection that follows the collection as items come and go.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace MTControls.ViewModels
{
    public class SelectedItemCollectionVM2<T> : ObservableCollection<SelectedItemVM<T>>
    {
        public SelectedItemCollectionVM2(ObservableCollection<T> items)
        {
            foreach (T item in items)
                Add(new SelectedItemVM<T> { Item = item });
            items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>The items selected.</summary>
        public IEnumerable<T> SelectedItems
        {
            get { return this.Where(i => i.IsSelected).Select(i => i.Item); }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
                Clear();
            foreach (T item in e.OldItems?.Cast<T>() ?? Enumerable.Empty<T>())
                Remove(this.First(i => EqualityComparer<T>.Default.Equals(i.Item, item)));
            foreach (T item in e.NewItems?.Cast<T>() ?? Enumerable.Empty<T>())
                Add(new SelectedItemVM<T> { Item = item });
        }
    }
}
