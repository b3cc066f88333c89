/*
 * Drives the view of triggered alarm rules, letting a user dismiss or acknowledge all alarms or
 * only the selected ones. The constructor wires four commands whose execute and can-execute
 * lambdas share two collections: TriggeredAlarms for everything and SelectedTriggers for the
 * selection. Dismissing and acknowledging both end in CheckRemoveIgnoreOnDismiss, which removes
 * the alarm from TriggeredAlarms. Each action is written to the audit trail and the alarm log, and
 * the log is saved once per batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VelleNix;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Security;

namespace LORRIRIA
{
    /// <summary>
    /// View model for showing real time alarm rule data & log files.
    /// </summary>
    public class RealTimeLogAlarmRuleViewModel : ViewModelViewServiceBase
    {
        #region Properties

        private ObservableCollection<AlarmTriggeredViewModel> _TriggeredAlarms = new ObservableCollection<AlarmTriggeredViewModel>();
        /// <summary>
        /// Collection of Triggered Alarms
        /// </summary>
        public ObservableCollection<AlarmTriggeredViewModel> TriggeredAlarms
        {
            get { return _TriggeredAlarms; }
            set
            {
                // Change notification is raised only when a different collection instance is
                // assigned.
                if (value != _TriggeredAlarms)
                {
                    _TriggeredAlarms = value;
                    OnPropertyChanged("TriggeredAlarms");
                }
            }
        }
        
        private readonly ObservableCollection<AlarmTriggeredViewModel> _selectedTriggers = new ObservableCollection<AlarmTriggeredViewModel>();
        /// <summary>
        /// Gets the collection of selected triggered alarms.
        /// </summary>
        public ObservableCollection<AlarmTriggeredViewModel> SelectedTriggers
        {
            get { return _selectedTriggers; }
        }

        private readonly RelayCommand _ClearLogCommand;
        /// <summary>
        /// Command to clear any triggered alarm. 
        /// </summary>
        public RelayCommand ClearLogCommand { get { return _ClearLogCommand; } }

        private readonly RelayCommand _ClearCurrentCommand;
        /// <summary>
        /// Command to clear any selected triggered alarm. 
        /// </summary>
        public RelayCommand ClearCurrentCommand { get { return _ClearCurrentCommand; } }


        private readonly RelayCommand _acknowledgeCommand;
        /// <summary>
        /// Command to acknowledge selected alarms.
        /// </summary>
        public RelayCommand AcknowledgeCommand
        {
            get { return _acknowledgeCommand; }
        }

        private readonly RelayCommand _acknowledgeAllCommand;
        /// <summary>
        /// Command to acknowledge all alarms.
        /// </summary>
        public RelayCommand AcknowledgeAllCommand
        {
            get { return _acknowledgeAllCommand; }
        }

        /// <summary>
        /// Determines if dismiss commands should be visible.
        /// </summary>
        public bool AreDismissCommandsVisible
        {
            get { return Secure.CurrentUserHasPermission(UserPermissions.DismissAlarms); }
        }

        /// <summary>
        /// Determines if acknowledge commands should be visible.
        /// </summary>
        public bool AreAcknowledgeCommandsVisible
        {
            get { return Secure.CurrentUserHasPermission(UserPermissions.AcknowledgeAlarms); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for setting variables and commands
        /// </summary>
        public RealTimeLogAlarmRuleViewModel(ViewService service)
            : base(service)
        {
            // The lambdas read the _TriggeredAlarms field when they run, so a collection assigned
            // through the setter is used by the commands without rebuilding them.
            _ClearLogCommand = new RelayCommand(
                nullObj => { CheckRemoveListIgnoreOnDismiss(_TriggeredAlarms); },
                nullObj => { return CanDismissAlarms(_TriggeredAlarms); });

            _ClearCurrentCommand = new RelayCommand(
                nullObj => { CheckRemoveListIgnoreOnDismiss(_selectedTriggers); },
                nullObj => { return CanDismissAlarms(_selectedTriggers); });

            _acknowledgeAllCommand = new RelayCommand(
                _ => { AcknowledgeAlarms(_TriggeredAlarms); },
                _ => { return CanAcknowledgeAlarms(_TriggeredAlarms); });

            _acknowledgeCommand = new RelayCommand(
                _ => { AcknowledgeAlarms(_selectedTriggers); },
                _ => { return CanAcknowledgeAlarms(_selectedTriggers); });
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks that dismiss commands can be executed.
        /// </summary>
        /// <param name="triggers">Possible triggers to dismiss.</param>
        private bool CanDismissAlarms(IList<AlarmTriggeredViewModel> triggers)
        {
            // Every can-execute query re-raises the visibility notification, so bound views
            // re-read the permission check whenever command state is evaluated.
            OnPropertyChanged("AreDismissCommandsVisible");
            return triggers.Count > 0 && Secure.CurrentUserHasPermission(UserPermissions.DismissAlarms) && !Secure.IsTrialExpired;
        }

        /// <summary>
        /// Checks that acknowledge commands can be executed.
        /// </summary>
        /// <param name="triggers">Possible triggers to acknowledge.</param>
        private bool CanAcknowledgeAlarms(IList<AlarmTriggeredViewModel> triggers)
        {
            OnPropertyChanged("AreAcknowledgeCommandsVisible");
            // The exact-type test excludes subclasses of AlarmTriggeredViewModel. At least one
            // alarm must have a condition result whose LastReadingIndex is above -1, and the user
            // also needs the permission and a trial that has not expired.
            return triggers.Count > 0
                   && triggers.Any(a => a.GetType() == typeof(AlarmTriggeredViewModel)
                                        && a.Conditions.SelectMany(m => m.Results).Any(r => r.LastReadingIndex > -1)) 
                   && Secure.CurrentUserHasPermission(UserPermissions.AcknowledgeAlarms) 
                   && !Secure.IsTrialExpired;
        }

        /// <summary>
        /// Shows the acknowledge window to acknowledge the selected alarms (if given a reason).
        /// </summary>
        /// <param name="alarms">Alarms to acknowledge.</param>
        private void AcknowledgeAlarms(IList<AlarmTriggeredViewModel> alarms)
        {
            var window = new AlarmAcknowledgementWindow();
            var viewModel = new AlarmAcknowledgementVM(new ViewService(window));
            window.DataContext = viewModel;

            // ShowDialog returns a nullable bool, and both null and false are treated as a cancel,
            // leaving every alarm untouched.
            var result = window.ShowDialog();
            var shouldAcknowledgeAlarms = result.GetValueOrDefault();
            if (shouldAcknowledgeAlarms)
            {
                // Unlike the can-execute check, this filter does not test the exact type. Alarms
                // with no result above index -1 are skipped and stay in the list.
                var anyPlottedAlarms = alarms.Where(a => a.Conditions.SelectMany(m => m.Results).Any(r => r.LastReadingIndex > -1)).ToArray();
                foreach (var alarm in anyPlottedAlarms)
                {
                    // The audit and log text never includes the user name. The user name is added
                    // only to the dataset annotation, and only when security is enabled.
                    var text = string.Format(AuditTrailRes.AlarmRuleAcknowledgedFormat, alarm.Rule.Name, alarm.TriggerTime, viewModel.Action, viewModel.Comments);
                    string annotateText;
                    if (Secure.IsEnabled)
                    {
                        annotateText = string.Format(AlarmRuleRes.AlarmRuleAcknowledgedByUserFormat, alarm.Rule.Name, alarm.TriggerTime, Secure.CurrentUser.Username, viewModel.Action, viewModel.Comments);
                    }
                    else
                    {
                        annotateText = text;
                    }

                    foreach (var condition in alarm.Conditions)
                    {
                        condition.AnnotateDataset(annotateText);
                    }

                    // Acknowledging removes the alarm the same way dismissing does, including
                    // adding no-readings devices to the ignore list.
                    CheckRemoveIgnoreOnDismiss(alarm);


                    Secure.WriteToAuditTrail(text);
                    RealtimeAlarming.WriteLogEntry(text, true);
                }

                // The alarm log is saved once after all entries are written, not per alarm.
                RealtimeAlarming.SaveAlarmLog();
            }
        }

        /// <summary>
        /// Iterates through the collection of alarms and removes them.
        /// </summary>
        /// <param name="alarms">Alarms to dismiss.</param>
        private void CheckRemoveListIgnoreOnDismiss(IList<AlarmTriggeredViewModel> alarms)
        {
            // Iterating backwards keeps lower indices valid as alarms are removed from
            // _TriggeredAlarms. For example, with three alarms the item at index 2 goes first, and
            // index 1 is still the same item afterwards.
            for (int i = alarms.Count - 1; i >= 0; i--)
            {
                // This guards against the list shrinking by more than one item during a removal
                // step, which would leave the index past the end.
                if (i >= alarms.Count)
                {
                    continue;
                }

                var alarm = alarms[i];

                CheckRemoveIgnoreOnDismiss(alarm);

                // Each dismissal gets its own audit entry and log entry. The log is saved once
                // after the loop, even when the list was empty.
                var text = string.Format(AuditTrailRes.AlarmRuleDismissedFormat, alarm.Rule.Name, alarm.TriggerTime);
                Secure.WriteToAuditTrail(text);
                RealtimeAlarming.WriteLogEntry(text, true);
            }
            RealtimeAlarming.SaveAlarmLog();
        }

        private void CheckRemoveIgnoreOnDismiss(AlarmTriggeredViewModel alarm)
        {
            // When the setting is on, every device behind a met no-readings condition is added to
            // the ignore list before the alarm is removed.
            if (Settings.Default.IgnoreNoReadingsAlarms)
            {
                // Ignore the no readings alarms if it's settings is toggled.
                foreach (var condition in alarm.Conditions.Where(a => a.IsMet && a.Condition.IsNoReadingsCheck))
                {
                    var devices = condition.Results.Select(a => a.Dataset.Device);
                    foreach (var device in devices)
                    {
                        RealtimeAlarming.AddNoReadingsIgnoreDevice(device);
                    }
                }
            }

            // Removal happens whether or not the setting is on. Removing an alarm that is not in
            // the collection has no effect.
            _TriggeredAlarms.Remove(alarm);
        }
        #endregion

    }
}
