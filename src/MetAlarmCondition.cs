using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Alarming;
using LORRIRIA.Reports;
using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// An alarm condition met by a dataset being logged in real time, as of its reading at
    /// LastReadingIndex (-1 when it has none).
    /// </summary>
    [Serializable]
    public abstract class MetAlarmCondition : ISerializable
    {
        private const string DatasetSerializationName = "Dataset";
        private const string LastReadingIndexSerializationName = "LastReadingIndex";

        private readonly Dataset _dataset;
        private readonly int _lastReadingIndex = -1;

        protected MetAlarmCondition(Dataset dataset, int lastReadingIndex)
        {
            _dataset = dataset;
            _lastReadingIndex = lastReadingIndex;
        }

        protected MetAlarmCondition(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case DatasetSerializationName:
                        _dataset = (Dataset)info.GetValue(DatasetSerializationName, typeof(Dataset));
                        break;
                    case LastReadingIndexSerializationName:
                        _lastReadingIndex = info.GetInt32(LastReadingIndexSerializationName);
                        break;
                }
            }
        }

        public Dataset Dataset { get { return _dataset; } }

        public int LastReadingIndex { get { return _lastReadingIndex; } }

        /// <summary>
        /// Whether the dataset's readings up to LastReadingIndex meet the condition at the time.
        /// </summary>
        public abstract bool Meets(AlarmCondition condition, DateTime now);

        /// <summary>The values of the reading this condition is about.</summary>
        protected virtual IEnumerable<ReadingData> GetReadings(Device.ReadingValue reading)
        {
            return reading.ChannelValues;
        }

        /// <summary>
        /// Notes the text on the reading at LastReadingIndex in each open report showing the
        /// dataset; a note already there gets the text on a new line.
        /// </summary>
        public void Annotate(string annotation)
        {
            if (_lastReadingIndex < 0)
                return;
            foreach (DatasetViewState view in MainWindow.OpenReports.SelectMany(r => r.Children.OfType<DatasetViewState>()).Where(v => v.Dataset == _dataset))
            {
                if (view.Annotations.ContainsKey(_lastReadingIndex))
                {
                    VSAnnotation note = view.Annotations.Values.First(a => a.VSAnnotation.Index == _lastReadingIndex).VSAnnotation;
                    note.AnnotationText += Environment.NewLine + annotation;
                }
                else
                    view.Annotations.Add(_lastReadingIndex, new VSAnnotation(_lastReadingIndex, annotation));
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(DatasetSerializationName, _dataset);
            info.AddValue(LastReadingIndexSerializationName, _lastReadingIndex);
        }

        public override string ToString()
        {
            if (_lastReadingIndex < 0)
                return _dataset.Device.ToString();
            Device.ReadingValue reading = _dataset.Readings[_lastReadingIndex];
            return string.Format("{0} {1}: {2}", _dataset.Device, reading.Time, string.Join(", ", GetReadings(reading).Select(r => r.Value)));
        }
    }
}
