using System;
using System.Collections.Generic;
using LORRIRIA.Workflows.WorkFlowActions;
using LORRIRIA.Workflows.WorkFlowTriggers;
using MTCommon;

namespace LORRIRIA.Workflows
{
    /// <summary>
    /// A named trigger and the actions it runs on the devices it names, kept in the preferences.
    /// Each action is retried as the settings say; when it still fails, the rest are skipped and
    /// the failure actions report it.
    /// </summary>
    [Serializable]
    public class WorkFlow : NotifyPropertyChangedBase
    {
        private string _name;

        public WorkFlow()
        {
            Trigger = new DeviceConnectedWorkFlowTrigger();
            Actions = new List<WorkFlowAction>();
            Settings = new WorkflowSettings();
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public WorkFlowTrigger Trigger { get; set; }

        public List<WorkFlowAction> Actions { get; private set; }

        public WorkflowSettings Settings { get; private set; }

        /// <summary>The action that failed last, once its retries were spent.</summary>
        [field: NonSerialized]
        public WorkFlowAction LastFailedAction { get; private set; }

        [field: NonSerialized]
        public Exception LastException { get; private set; }

        /// <summary>Starts listening to the trigger.</summary>
        public void Start()
        {
            var asyncTrigger = Trigger as AsyncWorkFlowTrigger;
            if (asyncTrigger != null)
                asyncTrigger.Triggered += Trigger_Triggered;
        }

        public void Stop()
        {
            var asyncTrigger = Trigger as AsyncWorkFlowTrigger;
            if (asyncTrigger != null)
                asyncTrigger.Triggered -= Trigger_Triggered;
        }

        private void Trigger_Triggered(object sender, DeviceTriggerEventArgs e)
        {
            var trigger = new TriggerExecutionResult(Trigger, new[] { e.Device });
            Execute(new WorkFlowExecutionResult(this, new List<TriggerExecutionResult> { trigger }, DateTime.Now));
        }

        /// <summary>
        /// Runs the actions in order; an action that fails after its retries stops the run and is
        /// reported through the failure actions.
        /// </summary>
        public void Execute(WorkFlowExecutionResult result)
        {
            int attempts = Settings.IsActionRetryEnabled ? Settings.ActionRetryCount + 1 : 1;
            foreach (WorkFlowAction action in Actions.ToArray())
            {
                for (int attempt = 1; ; attempt++)
                {
                    try
                    {
                        action.Execute(result);
                        break;
                    }
                    catch (Exception) when (attempt < attempts)
                    {
                    }
                    catch (Exception ex)
                    {
                        LastFailedAction = action;
                        LastException = ex;
                        foreach (WorkflowFailureAction failureAction in FailureActions)
                            failureAction.Execute(result);
                        return;
                    }
                }
            }
        }

        private IEnumerable<WorkflowFailureAction> FailureActions
        {
            get
            {
                yield return new NotificationWorkflowFailureAction();
                if (Settings.IsFailureEmailEnabled)
                    yield return new EmailWorkflowFailureAction();
            }
        }
    }
}
