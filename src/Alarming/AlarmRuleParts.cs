using System.ComponentModel;

namespace LORRIRIA.Alarming
{
    /// <summary>
    /// A part of an alarm rule (a condition or an action) that can be copied without the values
    /// its caller copies itself.
    /// </summary>
    public interface IAlarmPart
    {
        IAlarmPart GetBasicClone();
    }

    /// <summary>How a condition compares a channel's readings with its reading.</summary>
    public enum AlarmRuleThreshold
    {
        [Description("is above")]
        Above,
        [Description("is below")]
        Below,
        [Description("changes by")]
        ChangesBy
    }

    /// <summary>The unit of a condition's duration or a rule's repeat time.</summary>
    public enum AlarmRuleThresholdInterval
    {
        Seconds,
        Minutes,
        Hours
    }

    /// <summary>How often a triggered rule's actions run while its conditions stay met.</summary>
    public enum AlarmActionFrequency
    {
        /// <summary>Once, when the rule triggers.</summary>
        Once,
        /// <summary>With each reading that still meets the rule.</summary>
        EveryReading,
        /// <summary>Every CustomAlarmActionTime CustomAlarmActionInterval.</summary>
        Custom
    }

    /// <summary>What a triggered rule does.</summary>
    public enum AlarmRuleAction
    {
        /// <summary>Shows the alarm log.</summary>
        Popup,
        /// <summary>Sends an e-mail to the action's contact.</summary>
        Email,
        /// <summary>Runs the action's executable.</summary>
        ExecuteFile
    }
}
