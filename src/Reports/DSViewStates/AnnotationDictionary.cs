/*
 * Keeps the notes on a view's readings in a map sorted by the reading's place, so enumeration runs
 * in ascending place. Add wraps each VSAnnotation in a DGPAnnotation, and both Add and Remove
 * raise CollectionChanged with the place-and-note pair that changed. The event is not serialized,
 * so listeners must subscribe again after the object is read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// The notes on the readings of a view, keyed by the reading's place; tells listeners when a
    /// note is added or removed.
    /// </summary>
    [Serializable]
    public class AnnotationDictionary : IEnumerable<KeyValuePair<int, DGPAnnotation>>, INotifyCollectionChanged
    {
        private readonly SortedDictionary<int, DGPAnnotation> _annotations = new SortedDictionary<int, DGPAnnotation>();

        /// <summary>
        /// Marking the event's backing field keeps subscribers out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerable<DGPAnnotation> Values
        {
            get { return _annotations.Values; }
        }

        public bool ContainsKey(int index)
        {
            return _annotations.ContainsKey(index);
        }

        public void Add(int index, VSAnnotation annotation)
        {
            var item = new KeyValuePair<int, DGPAnnotation>(index, new DGPAnnotation(annotation));
            // A place already present makes SortedDictionary.Add throw before the event is raised,
            // so a duplicate sends no notification.
            _annotations.Add(index, item.Value);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        public bool Remove(int index)
        {
            DGPAnnotation annotation;
            // The note is looked up first so the Remove notification can carry it; a place with no
            // note returns false and raises nothing.
            if (!_annotations.TryGetValue(index, out annotation))
                return false;
            _annotations.Remove(index);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<int, DGPAnnotation>(index, annotation)));
            return true;
        }

        public IEnumerator<KeyValuePair<int, DGPAnnotation>> GetEnumerator()
        {
            return _annotations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
