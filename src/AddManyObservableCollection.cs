using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace LORRIRIA
{
    /// <summary>
    /// An observable collection that can take many items at once and announce them together.
    /// </summary>
    [Serializable]
    public class AddManyObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Adds the items and announces them once, as a reset of the collection.
        /// </summary>
        public void AddMany(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                OnAddingItem(item);
                Items.Add(item);
            }
            OnPropertyChanged("Count");
            OnPropertyChanged("Item[]");
            OnCollectionChangedAM(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void InsertItem(int index, T item)
        {
            OnAddingItem(item);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Called before an item is added.
        /// </summary>
        protected virtual void OnAddingItem(T item)
        {
        }

        /// <summary>
        /// Announces the items AddMany added.
        /// </summary>
        protected virtual void OnCollectionChangedAM(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
