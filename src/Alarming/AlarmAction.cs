using System;
using LORRIRIA.Email;
using LORRIRIA.Properties;

namespace LORRIRIA.Alarming
{
    /// <summary>
    /// Defines the set of actions to be taken when an AlarmRule is triggered.
    /// </summary>
    [Serializable]
    public class AlarmAction : MTCommon.NotifyPropertyChangedBase, IAlarmPart
    {
        /// <summary>
        /// Popup is the default action for a new AlarmAction.
        /// </summary>
        private AlarmRuleAction action;
        private Contact contact;
        private string actionText = String.Empty;


        /// <summary>
        /// Initializes an action that shows a popup.
        /// </summary>
        public AlarmAction()
        {
            // Starts with an empty path rather than null so bindings and checks need no null
            // handling.
            this.ExecutablePath = String.Empty;
            this.Action = AlarmRuleAction.Popup;
        }


        /// <summary>
        /// Gets or sets the <see cref="AlarmRuleAction"/> which should be executed.
        /// </summary>
        public AlarmRuleAction Action
        {
            get { return action; }
            set { action = value;
                OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// Gets or sets the path to the executable file if the action is set to 
        /// ExecuteFile
        /// </summary>
        public string ExecutablePath
        {
            // Backed by actionText; the property name, not the field name, is what gets serialized
            // by binding.
            get { return actionText; }
            set { actionText = value;
                OnPropertyChanged("ExecutablePath");
            }
        }
        /// <summary>
        /// Gets or sets the email contact for the Mail Action.
        /// </summary>
        public Contact Contact
        {
            get { return contact; }
            set { contact = value;
                OnPropertyChanged("Contact");
            }
        }


        /// <inheritdoc />
        public IAlarmPart GetBasicClone()
        {
            // Only the action kind is copied; ExecutablePath stays empty and Contact null in the
            // clone.
            var newAlarmAction = new AlarmAction();
            newAlarmAction.Action = this.Action;
            return newAlarmAction;
        }
    }
}
