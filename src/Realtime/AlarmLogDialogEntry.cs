/*
 * Records one triggered alarm: the rule, the time it fired, and view models of the conditions that
 * were met. The three are serialized under fixed names. On the way back, the constructor reads
 * them by name and copies the trigger time onto the rule's LastTrigger. It parks the conditions
 * until the OnDeserialized callback moves them into the field that Conditions reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using LORRIRIA.Alarming;

namespace LORRIRIA.Realtime
{
    [Serializable]
    public class AlarmLogDialogEntry : ISerializable
    {
        private const string AlarmRuleSerializationName = "AlarmRule";
        private const string MetConditionsSerializationName = "MetConditions";
        private const string TriggerTimeSerializationName = "TriggerTime";

        /// <summary>
        /// Holds the conditions only between the deserializing constructor and OnDeserialized, and
        /// is null at all other times.
        /// </summary>
        private IEnumerable<AlarmConditionViewModel> _deserializedMetConditions;

        private IEnumerable<AlarmConditionViewModel> _conditions;
        private AlarmRule _alarmRule;
        private DateTime _triggerTime;

        public AlarmLogDialogEntry(AlarmRule rule, DateTime triggerTime, IEnumerable<AlarmConditionViewModel> metConditions)
        {
            _alarmRule = rule;
            _triggerTime = triggerTime;
            _conditions = metConditions;
        }

        public AlarmLogDialogEntry(SerializationInfo info, StreamingContext context)
        {
            foreach (var serializationItem in info)
            {
                switch (serializationItem.Name)
                {
                    case AlarmRuleSerializationName:
                        _alarmRule = (AlarmRule)info.GetValue(serializationItem.Name, typeof(AlarmRule));
                        break;

                    case MetConditionsSerializationName:
                        _deserializedMetConditions = (IEnumerable<AlarmConditionViewModel>)info.GetValue(serializationItem.Name, typeof(IEnumerable<AlarmConditionViewModel>));
                        break;

                    case TriggerTimeSerializationName:
                        _triggerTime = info.GetDateTime(serializationItem.Name);
                        // Relies on the rule entry being read earlier in the loop; GetObjectData
                        // adds the rule before the time, so keep that order or _alarmRule is still
                        // null here.
                        _alarmRule.LastTrigger = _triggerTime;
                        break;
                }
            }
        }

        public AlarmRule AlarmRule { get { return _alarmRule; } }

        public DateTime TriggerTime { get { return _triggerTime; } }

        public IEnumerable<AlarmConditionViewModel> Conditions { get { return _conditions; } }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(AlarmRuleSerializationName, _alarmRule);
            info.AddValue(MetConditionsSerializationName, _conditions);
            info.AddValue(TriggerTimeSerializationName, _triggerTime);
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Runs once deserialization is complete, so Conditions returns null until then;
            // clearing the holding field leaves a single reference to the conditions.
            _conditions = _deserializedMetConditions;
            _deserializedMetConditions = null;
        }
    }
}
