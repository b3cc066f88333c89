using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Reports.Alarms;
using LORRIRIA.Reports.DSViewStates;
using VelleNix;
using VelleNix.Channels;
using VelleNix.Units;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// A channel of a dataset in a report.
    /// </summary>
    [Serializable]
    public class DatasetViewState : ViewStateBase
    {
        private readonly Dataset _dataset;
        private readonly int _channelIndex;
        private readonly SortedList<int, CoolingFlagCrossing> _coolingFlags = new SortedList<int, CoolingFlagCrossing>();
        [NonSerialized]
        private IList<DateTime> _time;

        public DatasetViewState(Dataset dataset, int channelIndex)
        {
            _dataset = dataset;
            _channelIndex = channelIndex;
            ViewBaseUnit = Channel.DisplayUnit;
            Unit = ViewBaseUnit;
            Name = Channel.Name;
            Description = string.Format("{0} {1}: {2}", dataset.Device.Name, dataset.Device.SerialNumber, Channel.Description);
        }

        public Dataset Dataset
        {
            get { return _dataset; }
        }

        /// <summary>The logger of the dataset; the math channel's input lists group by it.</summary>
        public Device Device
        {
            get { return _dataset.Device; }
        }

        public int ChannelIndex
        {
            get { return _channelIndex; }
        }

        public Channel Channel
        {
            get { return _dataset.Device.Channels[_channelIndex]; }
        }

        public override IList<DateTime> Time
        {
            get { return _time ?? (_time = _dataset.Time); }
        }

        public override IList<ReadingStatus> Status
        {
            get { return new StatusIterator(_dataset, _channelIndex); }
        }

        /// <summary>
        /// No reading of a downloaded dataset is in an alarm of the report's.
        /// </summary>
        public override IList<AlarmTypes> Alarms
        {
            get { return new AlarmTypes[_dataset.Readings.Count]; }
        }

        /// <summary>
        /// The readings at which the values first fall to each cooling flag of the report, keyed
        /// by the flag's place.
        /// </summary>
        public SortedList<int, CoolingFlagCrossing> CoolingFlags
        {
            get { return _coolingFlags; }
        }

        protected override void PrepareValues()
        {
            foreach (var reading in _dataset.Readings)
                _values.Add(new DBox(ViewBaseUnit.Convert(reading.ChannelValues[_channelIndex].Value, Unit)));
        }

        /// <summary>
        /// Finds the readings at which the values fall to the flags in turn: the first reading at
        /// or below the first flag, then the first one after it at or below the second, and so on.
        /// </summary>
        internal void FindCoolingFlags(CoolingFlagCollection flags)
        {
            _coolingFlags.Clear();
            if (flags == null || Unit == null || Unit.Type != UnitType.Temperature)
                return;
            int index = 0;
            for (int flag = 0; flag < flags.Flags.Count; flag++)
            {
                double threshold = flags.Unit.Convert(flags.Flags[flag].Threshold, Unit);
                while (index < Values.Count && Values[index].Value > threshold)
                    index++;
                if (index == Values.Count)
                    return;
                _coolingFlags.Add(flag, new CoolingFlagCrossing(index));
            }
        }
    }

    /// <summary>
    /// A reading at which a channel falls to a cooling flag.
    /// </summary>
    [Serializable]
    public sealed class CoolingFlagCrossing
    {
        public CoolingFlagCrossing(int index)
        {
            Index = index;
        }

        /// <summary>The reading's index.</summary>
        public int Index { get; }
    }
}
