/*
 * Builds alarm conditions from a device's per-channel alarm settings and tests a reading against
 * such a condition. GetEnabledAlarmConditions yields up to two conditions per channel, one high
 * and one low, and HasReachedAlarmThreshold compares a value with a condition's threshold
 * direction and reading.
 */
using System.Collections.Generic;
using VelleNix;

namespace LORRIRIA
{
    public static class RealTimeExtensions
    {
        public static IEnumerable<Alarming.AlarmCondition> GetEnabledAlarmConditions(this Device device)
        {
            // Conditions are collected eagerly into a list, so the result reflects the channel
            // settings at call time; a device with no channels or no alarm settings yields an
            // empty list.
            var conditions = new List<Alarming.AlarmCondition>();
            // The loop index is kept as ConditionIndex, which ties each condition back to its
            // channel position on the device.
            for (int i = 0; i < device.Channels.Count; i++)
            {
                var channel = device.Channels[i];

                // Channels without alarm settings contribute nothing.
                if (channel.AlarmSettings != null)
                {
                    if (channel.AlarmSettings.Status.IsHighAlarmEnabled)
                    {
                        // Amount truncates the delay to whole seconds, e.g. a delay of 2.7 seconds
                        // gives 2. The unit is the display unit or the sensor unit, chosen by the
                        // channel's UsesDisplayUnit flag.
                        var condition = new Alarming.AlarmCondition
                        {
                            ConditionDevice = new Alarming.ConditionDevice(device),
                            ConditionIndex = i,
                            Interval = Alarming.AlarmRuleThresholdInterval.Seconds,
                            Amount = (int)channel.AlarmSettings.Delay.TotalSeconds,
                            Threshold = Alarming.AlarmRuleThreshold.Above,
                            Unit = channel.AlarmSettingsConfigParameter.UsesDisplayUnit ? channel.DisplayUnit : channel.SensorUnit,
                            Reading = channel.AlarmSettings.AlarmSetpoint.High
                        };

                        conditions.Add(condition);
                    }

                    // High and low are checked independently, so a channel with both enabled adds
                    // two conditions sharing the same ConditionIndex.
                    if (channel.AlarmSettings.Status.IsLowAlarmEnabled)
                    {
                        var condition = new Alarming.AlarmCondition
                        {
                            ConditionDevice = new Alarming.ConditionDevice(device),
                            ConditionIndex = i,
                            Interval = Alarming.AlarmRuleThresholdInterval.Seconds,
                            Amount = (int)channel.AlarmSettings.Delay.TotalSeconds,
                            Threshold = Alarming.AlarmRuleThreshold.Below,
                            Unit = channel.AlarmSettingsConfigParameter.UsesDisplayUnit ? channel.DisplayUnit : channel.SensorUnit,
                            Reading = channel.AlarmSettings.AlarmSetpoint.Low
                        };

                        conditions.Add(condition);
                    }
                }
            }

            return conditions;
        }

        public static bool HasReachedAlarmThreshold(this double value, Alarming.AlarmCondition condition)
        {
            var result = false;
            // Any threshold other than Above or Below falls through with result still false.
            switch (condition.Threshold)
            {
                case Alarming.AlarmRuleThreshold.Above:
                    // Both comparisons are inclusive, so a value equal to the setpoint counts as
                    // reached, e.g. 30.0 against a high reading of 30.0.
                    result = value >= condition.Reading;
                    break;
                case Alarming.AlarmRuleThreshold.Below:
                    result = value <= condition.Reading;
                    break;
            }

            return result;
        }
    }
}
