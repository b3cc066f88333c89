/*
 * Turns the failure recorded on a workflow into on-screen error entries. Execute builds one header
 * from the workflow's name and the name of its last failed action. It then lets the base
 * ProcessException split the workflow's last exception into one message per exception and wraps
 * each message in an MTError. The finished list goes to the UI task factory, which appends each
 * entry to the main window; Execute does not wait for that task.
 */
using System.Collections.Generic;
using System.Windows;
using LORRIRIA.Helper_Classes;
using VelleNix;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Displays a MTError on screen for each workflow that fails.
    /// </summary>
    public class NotificationWorkflowFailureAction : WorkflowFailureAction
    {
        #region Public Properties

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name => LORRIRIA.Properties.Resources.ShowOnScreenNotification;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Executes this <see cref="WorkFlowAction"/>.
        /// </summary>
        /// <param name="result"></param>
        public override void Execute(WorkFlowExecutionResult result)
        {
            WorkFlow workflow = result.WorkFlow;
            // LastFailedAction is used without a null check, so it must be set whenever this
            // action runs.
            var lastAction = workflow.LastFailedAction;
            string errorHeader = string.Format(WorkflowsRes.ActionFailedErrorFormat, workflow.Name, lastAction.Name);
            var notifications = new List<MTError>();

            // If LastException is null, ProcessException returns at once, the list stays empty and
            // the UI task appends nothing.
            ProcessException(workflow.LastException, (ex, message) =>
            {
                var error = new MTError(errorHeader, ex, string.Empty, message);
                notifications.Add(error);
            });

            // The list is fully built before this task starts; the main window is reached on the
            // UI thread.
            UITaskFactoryHelper.UIFactory.StartNew(() =>
            {
                var mainwindow = Application.Current.MainWindow as MainWindow;

                //Display on main, non-blocking notifications area.
                foreach (var notification in notifications)
                    mainwindow.AppendLogError(notification);
            });
        }

        public override WorkFlowAction Clone()
        {
            // The action holds no state, so a fresh instance is a complete copy.
            return new NotificationWorkflowFailureAction();
        }

        #endregion Public Methods
    }
}
