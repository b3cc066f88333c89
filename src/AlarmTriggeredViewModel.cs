using System;
using System.Collections.Generic;
using LORRIRIA.Alarming;
using LORRIRIA.Properties;
using LORRIRIA.Realtime;
using MTCommon;

namespace LORRIRIA
{
    /// <summary>
    /// A triggered alarm rule in the alarm log: the rule, when it triggered, and each of its
    /// conditions with the datasets that met it.
    /// </summary>
    public class AlarmTriggeredViewModel : NotifyPropertyChangedBase
    {
        private readonly AlarmLogDialogEntry _entry;

        public AlarmTriggeredViewModel(AlarmLogDialogEntry entry)
        {
            _entry = entry;
        }

        public AlarmRule Rule { get { return _entry.AlarmRule; } }

        public DateTime TriggerTime { get { return _entry.TriggerTime; } }

        public IEnumerable<AlarmConditionViewModel> Conditions { get { return _entry.Conditions; } }

        public override string ToString()
        {
            return string.Format(AlarmRuleRes.AlarmRuleTriggeredFormat, Rule.Name, TriggerTime);
        }
    }
}
