// Stand-in for a channel's alarm settings in the VelleNix device SDK (not available): the high and
// low alarms a logger raises itself, their setpoints and their delay.
using System;

namespace VelleNix.Channels
{
    public sealed class AlarmSettings
    {
        internal AlarmSettings(bool highEnabled, double high, bool lowEnabled, double low, TimeSpan delay)
        {
            Status = new AlarmSettingsStatus(highEnabled, lowEnabled);
            AlarmSetpoint = new AlarmSetpoint(high, low);
            Delay = delay;
        }

        public AlarmSettingsStatus Status { get; }

        public AlarmSetpoint AlarmSetpoint { get; }

        /// <summary>How long a setpoint must be passed before the alarm is raised.</summary>
        public TimeSpan Delay { get; }
    }

    public sealed class AlarmSettingsStatus
    {
        internal AlarmSettingsStatus(bool isHighAlarmEnabled, bool isLowAlarmEnabled)
        {
            IsHighAlarmEnabled = isHighAlarmEnabled;
            IsLowAlarmEnabled = isLowAlarmEnabled;
        }

        public bool IsHighAlarmEnabled { get; }

        public bool IsLowAlarmEnabled { get; }
    }

    public sealed class AlarmSetpoint
    {
        internal AlarmSetpoint(double high, double low)
        {
            High = high;
            Low = low;
        }

        public double High { get; }

        public double Low { get; }
    }

    /// <summary>How a model's channel is configured for alarms.</summary>
    public class AlarmSettingsParameter
    {
        internal AlarmSettingsParameter(bool usesDisplayUnit)
        {
            UsesDisplayUnit = usesDisplayUnit;
        }

        /// <summary>Whether the setpoints are in the channel's display unit, not its sensor unit.</summary>
        public bool UsesDisplayUnit { get; }
    }

    /// <summary>The alarm configuration of a wireless board W channel.</summary>
    public sealed class BoardWAlarmSettingsParameter : AlarmSettingsParameter
    {
        internal BoardWAlarmSettingsParameter()
            : base(true)
        {
        }
    }
}
