using System.ComponentModel;

namespace LORRIRIA.Reports.Statistics.StatTypes
{
    /// <summary>
    /// The time unit a change over time is given per; each value is the unit's seconds.
    /// </summary>
    public enum Duration
    {
        [Description("Second")]
        Second = 1,
        [Description("Minute")]
        Minute = 60,
        [Description("Hour")]
        Hour = 3600,
        [Description("Day")]
        Day = 86400
    }
}
