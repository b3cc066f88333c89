using System;
using System.Linq;

namespace LORRIRIA
{
    public partial class RealtimeDataset
    {
        /// <summary>The channel of the dataset that is logged.</summary>
        public int Channel { get; set; }

        /// <summary>The state of the channel's alarms.</summary>
        public AlarmInfo AlarmInfo { get; } = new AlarmInfo();

        /// <summary>
        /// Sets the channel's alarm state from its readings and the alarms set in its logger.
        /// </summary>
        internal void UpdateAlarmState(DateTime now)
        {
            int last = set.Readings.Count - 1;
            if (last < 0)
                return;
            bool alarm = set.Device.GetEnabledAlarmConditions().Any(c => c.ConditionIndex == Channel && new ChannelMetAlarmCondition(set, last, Channel, c.Unit).Meets(c, now));
            AlarmInfo.State = alarm ? AlarmStatus.Alarm : AlarmStatus.Normal;
        }
    }

    /// <summary>The state of a logged channel's alarms.</summary>
    public class AlarmInfo
    {
        public AlarmStatus State { get; set; }
    }

    public enum AlarmStatus
    {
        /// <summary>The channel has no reading yet.</summary>
        NoStatus,
        /// <summary>The last reading is within the alarms set in the logger.</summary>
        Normal,
        /// <summary>The readings meet an alarm set in the logger.</summary>
        Alarm
    }
}
