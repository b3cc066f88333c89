using System;
using System.Runtime.Serialization;
using LORRIRIA.Alarming;
using VelleNix;
using VelleNix.Units;

namespace LORRIRIA
{
    /// <summary>
    /// A channel's readings, in the condition's unit, above or below its reading for its duration,
    /// or changed by its reading within its duration.
    /// </summary>
    [Serializable]
    public class ChannelMetAlarmCondition : ReadingValueMetAlarmCondition
    {
        public ChannelMetAlarmCondition(Dataset dataset, int lastReadingIndex, int channelIndex, Unit alarmUnit)
            : base(dataset, lastReadingIndex, channelIndex, alarmUnit)
        {
        }

        protected ChannelMetAlarmCondition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Above or below: the readings up to the last one all reach the condition's reading, from
        /// one at least the duration before the last (a duration of 0 needs the last alone).
        /// Changes by: a reading within the duration before the last differs from it by at least
        /// the condition's reading.
        /// </summary>
        public override bool Meets(AlarmCondition condition, DateTime now)
        {
            if (LastReadingIndex < 0)
                return false;
            double seconds = condition.GetTimeThresholdInSeconds();
            DateTime last = Dataset.Readings[LastReadingIndex].Time;

            if (condition.Threshold == AlarmRuleThreshold.ChangesBy)
            {
                double lastValue = ConvertReadingToAlarmUnit(LastReadingIndex);
                for (int i = LastReadingIndex - 1; i >= 0 && (last - Dataset.Readings[i].Time).TotalSeconds <= seconds; i--)
                {
                    if (Math.Abs(lastValue - ConvertReadingToAlarmUnit(i)) >= condition.Reading)
                        return true;
                }
                return false;
            }

            for (int i = LastReadingIndex; i >= 0 && ConvertReadingToAlarmUnit(i).HasReachedAlarmThreshold(condition); i--)
            {
                if ((last - Dataset.Readings[i].Time).TotalSeconds >= seconds)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// No reading from the dataset's logger for the condition's duration, counted from its last
    /// reading, or from its start when it has none.
    /// </summary>
    [Serializable]
    public class NoReadingsMetAlarmCondition : MetAlarmCondition
    {
        public NoReadingsMetAlarmCondition(Dataset dataset, int lastReadingIndex)
            : base(dataset, lastReadingIndex)
        {
        }

        protected NoReadingsMetAlarmCondition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override bool Meets(AlarmCondition condition, DateTime now)
        {
            DateTime last = LastReadingIndex < 0 ? Dataset.StartTime : Dataset.Readings[LastReadingIndex].Time;
            return (now - last).TotalSeconds >= condition.GetTimeThresholdInSeconds();
        }
    }
}
