/*
 * Presents the reading statuses of one dataset channel as a read-only list without building a
 * copy. Each index reads Readings[index].ChannelValues[channel].Status on demand, so Count and the
 * contents follow the dataset as it grows. Every mutating member, and also IndexOf, throws
 * NotSupportedException.
 */
using VelleNix;
using VelleNix.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORRIRIA.Reports.DSViewStates
{
    public class StatusIterator : IList<ReadingStatus>
    {
        private Dataset _parent;
        private int _channel;

        public StatusIterator(Dataset parent, int channel)
        {
            _parent = parent;
            _channel = channel;
        }

        #region interface implementation

        public int IndexOf(ReadingStatus item)
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, ReadingStatus item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public ReadingStatus this[int index]
        {
            // An index outside the dataset's readings, or a channel outside ChannelValues, fails
            // in the dataset's own collections.
            get { return _parent.Readings[index].ChannelValues[_channel].Status; }
            set { throw new NotSupportedException(); }
        }

        public void Add(ReadingStatus item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(ReadingStatus item)
        {
            // Scans the status of every reading for this channel, one full pass over the dataset.
            return _parent.Readings.Select(val => val.ChannelValues[_channel].Status).Contains(item);
        }

        public void CopyTo(ReadingStatus[] array, int arrayIndex)
        {
            // Writes Count items starting at arrayIndex; if the array is too short, indexing it
            // throws.
            for (int i = 0; i < Count; i++)
                array[i + arrayIndex] = this[i];
        }

        public int Count
        {
            get { return _parent.Readings.Count; }
        }

        public bool IsReadOnly { get { return true; } }

        public bool Remove(ReadingStatus item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<ReadingStatus> GetEnumerator()
        {
            // Count is read again on each step, so readings appended during enumeration are also
            // yielded.
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
