using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using LORRIRIA.Reports.Alarms;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Reports.DSViewStates
{
    /// <summary>
    /// A channel of a report computed from channels of datasets: its values, times and statuses
    /// are worked out again whenever its inputs or settings change, and extended as readings come
    /// in.
    /// </summary>
    [Serializable]
    public abstract class ViewStateMathChannel : ViewStateBase, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Whether the channel is being read back: its inputs are whole only once reading ends.
        /// </summary>
        [NonSerialized]
        private bool _isDeserializing;

        /// <summary>The datasets the channel is computed from.</summary>
        protected List<Dataset> _Datasets = new List<Dataset>();

        /// <summary>The channel of each dataset.</summary>
        protected List<int> channelIndices = new List<int>();

        /// <summary>The time of each value.</summary>
        protected List<DateTime> times = new List<DateTime>();

        /// <summary>The status of each value.</summary>
        protected List<ReadingStatus> status = new List<ReadingStatus>();

        protected ViewStateMathChannel()
        {
            _values = new ObservableCollection<DBox>();
        }

        protected ViewStateMathChannel(SerializationInfo info, StreamingContext context)
            : this()
        {
            Title = info.GetString("Title");
            ViewBaseUnit = Unit.GetUnitFromBase((UnitBase)info.GetValue("ViewBaseUnit", typeof(UnitBase)));
            Unit = Unit.GetUnitFromBase((UnitBase)info.GetValue("Unit", typeof(UnitBase)));
            var datasets = (List<Dataset>)info.GetValue("Datasets", typeof(List<Dataset>));
            channelIndices = (List<int>)info.GetValue("ChannelIndices", typeof(List<int>));
            foreach (Dataset dataset in datasets)
            {
                _Datasets.Add(dataset);
                if (dataset != null)
                    dataset.DataPointsAdded += set_DataPointAdded;
            }
            _isDeserializing = true;
        }

        /// <summary>
        /// Works the values out once the inputs are read back whole.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            _isDeserializing = false;
            Recalculate();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Title", Title);
            info.AddValue("ViewBaseUnit", ViewBaseUnit.Base);
            info.AddValue("Unit", Unit.Base);
            info.AddValue("Datasets", _Datasets);
            info.AddValue("ChannelIndices", channelIndices);
        }

        public IList<Dataset> Datasets
        {
            get { return _Datasets; }
        }

        /// <summary>How many dataset channels the channel takes.</summary>
        public virtual int MaxAllowedChannels
        {
            get { return int.MaxValue; }
        }

        public override IList<DateTime> Time
        {
            get { return times; }
        }

        public override IList<ReadingStatus> Status
        {
            get { return status; }
        }

        /// <summary>
        /// A computed value is in no alarm of the report's.
        /// </summary>
        public override IList<AlarmTypes> Alarms
        {
            get { return new AlarmTypes[_values.Count]; }
        }

        public bool HasDataset(Dataset dataset, int channelIndex)
        {
            return Enumerable.Range(0, _Datasets.Count).Any(i => _Datasets[i] == dataset && channelIndices[i] == channelIndex);
        }

        /// <summary>
        /// Takes the dataset's channel as an input, while the channel has room, and works the
        /// values out again.
        /// </summary>
        public void AddDataset(Dataset dataset, int channelIndex)
        {
            if (_Datasets.Count >= MaxAllowedChannels)
                return;
            _Datasets.Add(dataset);
            channelIndices.Add(channelIndex);
            dataset.DataPointsAdded += set_DataPointAdded;
            Unit channelUnit = dataset.Device.Channels[channelIndex].DisplayUnit;
            IsUnitChanging = true;
            UpdateUnit(channelUnit, Unit ?? channelUnit);
            IsUnitChanging = false;
            Recalculate();
            Modified = true;
        }

        public void RemoveDataset(Dataset dataset, int channelIndex)
        {
            if (!HasDataset(dataset, channelIndex))
                return;
            int index = Enumerable.Range(0, _Datasets.Count).First(i => _Datasets[i] == dataset && channelIndices[i] == channelIndex);
            dataset.DataPointsAdded -= set_DataPointAdded;
            _Datasets.RemoveAt(index);
            channelIndices.RemoveAt(index);
            Recalculate();
            Modified = true;
        }

        /// <summary>
        /// Works every value out again.
        /// </summary>
        public void Recalculate()
        {
            if (_isDeserializing)
                return;
            ClearAndRecalculate();
        }

        /// <summary>
        /// Sets the channel's base and view units from its input's; returns whether they changed.
        /// </summary>
        protected virtual bool UpdateUnit(Unit baseUnit, Unit viewUnit)
        {
            bool changed = ViewBaseUnit != baseUnit || Unit != viewUnit;
            ViewBaseUnit = baseUnit;
            Unit = viewUnit;
            return changed;
        }

        /// <summary>
        /// Adds a computed value with its status and time; index is the reading it was computed
        /// from.
        /// </summary>
        protected void AddPoint(double value, ReadingStatus pointStatus, DateTime time, int index)
        {
            _values.Add(new DBox(value));
            times.Add(time);
            status.Add(pointStatus);
        }

        /// <summary>The number of readings the inputs give values for.</summary>
        protected abstract int GetSetLength();

        protected abstract void OnDataPointAdded(Dataset sender, DataPointsAddedEventArgs e);

        protected abstract void ClearAndRecalculate();

        protected void set_DataPointAdded(Dataset sender, DataPointsAddedEventArgs e)
        {
            OnDataPointAdded(sender, e);
        }

        /// <summary>
        /// Whether the channel is changing its unit to its input's, so that a graph takes it off
        /// its old axis.
        /// </summary>
        public bool IsUnitChanging { get; private set; }
    }
}
