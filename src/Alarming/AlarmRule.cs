using MTCommon.Extensions;
using LORRIRIA.Properties;
using System;
using System.Collections.ObjectModel;

namespace LORRIRIA.Alarming
{
    /// <summary>
    /// A rule holds conditions, actions and a repeat setting. AllConditions chooses between
    /// all conditions and any condition (RealtimeAlarming evaluates it).
    /// </summary>
    [Serializable]
    public class AlarmRule : MTCommon.NotifyPropertyChangedBase, ICloneable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set
            {
                // The change event is raised even when the name is unchanged.
                if (value != _name)
                {
                    _name = value;
                }

                OnPropertyChanged(Constants.RULE_NAME);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AlarmRule"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnPropertyChanged(Constants.RULE_ENABLED);
            }
        }

        /// <summary>
        /// Gets or sets the alarm conditions.
        /// </summary>
        /// <value>The alarm conditions.</value>
        public ObservableCollection<AlarmCondition> AlarmConditions
        {
            get { return _alarmConditions; }
            set { _alarmConditions = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [all conditions].
        /// </summary>
        /// <value><c>true</c> if [all conditions]; otherwise, <c>false</c>.</value>
        public bool AllConditions
        {
            get { return _allConditions; }
            set
            {
                _allConditions = value;
                OnPropertyChanged("AllConditions");
            }
        }

        /// <summary>
        /// Gets or sets the actions.
        /// </summary>
        /// <value>The actions.</value>
        public ObservableCollection<AlarmAction> Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        /// <summary>
        /// Gets or sets the alarm action frequency.
        /// </summary>
        /// <value>The alarm action frequency.</value>
        public AlarmActionFrequency ActionFrequency
        {
            get { return _actionFrequency; }
            set
            {
                _actionFrequency = value;
                OnPropertyChanged("ActionFrequency");
            }
        }

        /// <summary>
        /// Gets or sets the custom alarm action time.
        /// </summary>
        /// <value>The custom alarm action time.</value>
        public int CustomAlarmActionTime
        {
            get { return _customAlarmActionTime; }
            set
            {
                _customAlarmActionTime = value;
                OnPropertyChanged("CustomAlarmActionTime");
            }
        }

        /// <summary>
        /// Gets or sets the custom alarm action interval.
        /// </summary>
        /// <value>The custom alarm action interval.</value>
        public AlarmRuleThresholdInterval CustomAlarmActionInterval
        {
            get { return _customAlarmActionInterval; }
            set
            {
                _customAlarmActionInterval = value;
                OnPropertyChanged("CustomAlarmActionInterval");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="AlarmRule" /> has triggered.
        /// </summary>
        /// <value><c>true</c> if has triggered; otherwise, <c>false</c>.</value>
        public bool HasTriggered
        {
            get { return _triggered; }
            set { _triggered = value; }
        }

        /// <summary>
        /// Gets or sets the last trigger.
        /// </summary>
        /// <value>The last trigger.</value>
        public DateTime LastTrigger
        {
            get { return _lastTrigger; }
            set { _lastTrigger = value; }
        }

        #endregion

        //=====================================================================================

        /// <summary>
        /// Returns a new <see cref="LORRIRIA.Alarming.AlarmRule"/> that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="LORRIRIA.Alarming.AlarmRule"/> that is a copy of this instance.</returns>
        public object Clone()
        {
            AlarmRule clone = new AlarmRule();

            #region Set Clone's Fields

            clone.Name = Name;
            clone.Enabled = Enabled;
            clone.AllConditions = AllConditions;
            clone.ActionFrequency = ActionFrequency;
            clone.CustomAlarmActionTime = CustomAlarmActionTime;
            clone.CustomAlarmActionInterval = CustomAlarmActionInterval;
            clone.HasTriggered = HasTriggered;
            clone.LastTrigger = LastTrigger;

            #endregion

            #region Clone Alarm Conditions

            clone.AlarmConditions = new ObservableCollection<AlarmCondition>();
            foreach (AlarmCondition condition in AlarmConditions)
            {
                // GetBasicClone leaves out Amount and Reading, so they are copied here. Leaving
                // this out would reset them to 1 and 0.
                AlarmCondition clonedAlarmCondition = (AlarmCondition)condition.GetBasicClone();

                clonedAlarmCondition.Amount = condition.Amount;
                clonedAlarmCondition.Reading = condition.Reading;

                clone.AlarmConditions.Add(clonedAlarmCondition);
            }

            #endregion

            #region Clone Actions

            clone.Actions = new ObservableCollection<AlarmAction>();
            foreach (AlarmAction alarmAction in Actions)
            {
                // Contact and ExecutablePath are copied after the basic clone. Contact is assigned
                // directly, so the clone shares the same object.
                AlarmAction clonedAlarmAction = (AlarmAction)alarmAction.GetBasicClone();

                clonedAlarmAction.Contact = alarmAction.Contact;
                clonedAlarmAction.ExecutablePath = alarmAction.ExecutablePath;

                clone.Actions.Add(clonedAlarmAction);
            }

            #endregion

            return clone;
        }

        //---------------------------------------

        private string _name = string.Empty;
        private bool _enabled, _allConditions;
        private ObservableCollection<AlarmCondition> _alarmConditions;
        private ObservableCollection<AlarmAction> _actions;
        private AlarmActionFrequency _actionFrequency;
        /// <summary>
        /// The default repeat is 1 Minutes.
        /// </summary>
        private int _customAlarmActionTime = 1;
        private AlarmRuleThresholdInterval _customAlarmActionInterval = AlarmRuleThresholdInterval.Minutes;
        /// <summary>
        /// Trigger state is runtime only. After deserialization it is false and the default time,
        /// because field initializers do not run there.
        /// </summary>
        [NonSerialized]
        private bool _triggered;
        [NonSerialized]
        private DateTime _lastTrigger = DateTimeExtensions.MinValueUTC;


        //=====================================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmRule"/> class.
        /// </summary>
        public AlarmRule()
        {
            // A new rule starts with one blank condition and one blank action, so a rule is never
            // empty at creation.
            AlarmConditions = new ObservableCollection<AlarmCondition>();
            AlarmConditions.Add(new AlarmCondition());

            Actions = new ObservableCollection<AlarmAction>();
            Actions.Add(new AlarmAction());

            Enabled = true;
            AllConditions = true;
        }
    }
}
