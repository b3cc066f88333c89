/*
 * Base for an alarm condition that watches one channel of a dataset and reads its values in a
 * chosen alarm unit. The channel index and the unit are serialized under fixed names after the
 * base class data, and the deserializing constructor reads them back by name.
 */
using VelleNix;
using VelleNix.Units;
using static VelleNix.Device;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LORRIRIA
{
    [Serializable]
    public abstract class ReadingValueMetAlarmCondition : MetAlarmCondition, ISerializable
    {
        private const string ChannelIndexSerializationName = "ChannelIndex";
        private const string AlarmUnitSerializationName = "AlarmUnit";

        private readonly int _channelIndex;
        private readonly Unit _alarmUnit;

        /// <summary>
        /// Walks every stored entry and keeps only its own two names, so base class entries are
        /// skipped here; a missing entry leaves the index at 0 and the unit null.
        /// </summary>
        public ReadingValueMetAlarmCondition(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            foreach (var serializationItem in info)
            {
                switch (serializationItem.Name)
                {
                    case ChannelIndexSerializationName:
                        _channelIndex = info.GetInt32(ChannelIndexSerializationName);
                        break;

                    case AlarmUnitSerializationName:
                        _alarmUnit = (Unit)info.GetValue(AlarmUnitSerializationName, typeof(Unit));
                        break;
                }
            }
        }

        public ReadingValueMetAlarmCondition(Dataset dataset, int lastReadingIndex, int channelIndex, Unit alarmUnit)
            : base(dataset, lastReadingIndex)
        {
            _channelIndex = channelIndex;
            _alarmUnit = alarmUnit;
        }

        public int ChannelIndex { get { return _channelIndex; } }

        public Unit AlarmUnit { get { return _alarmUnit; } }

        /// <summary>
        /// Converts the reading at readingIndex for this dataset and channel into AlarmUnit through
        /// the shared helper, so subclasses compare values in the alarm's unit.
        /// </summary>
        protected double ConvertReadingToAlarmUnit(int readingIndex)
        {
            return DatasetConversionHelper.ConvertSingleReading(readingIndex, Dataset, ChannelIndex, AlarmUnit, 0d);
        }

        /// <summary>
        /// Yields exactly one value, the watched channel's, instead of every channel value in the
        /// reading.
        /// </summary>
        protected override IEnumerable<ReadingData> GetReadings(ReadingValue reading)
        {
            return new[] { reading.ChannelValues[ChannelIndex] };
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // These names must match the cases in the deserializing constructor, or stored data no
            // longer loads.
            info.AddValue(ChannelIndexSerializationName, ChannelIndex);
            info.AddValue(AlarmUnitSerializationName, AlarmUnit);
        }
    }
}
