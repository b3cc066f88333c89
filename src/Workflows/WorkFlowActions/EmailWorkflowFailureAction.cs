using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// E-mails the workflow's failure to the recipients of its settings.
    /// </summary>
    public class EmailWorkflowFailureAction : WorkflowFailureAction
    {
        public override string Name => WorkflowsRes.FailureEmailActionName;

        public override void Execute(WorkFlowExecutionResult result)
        {
            WorkFlow workflow = result.WorkFlow;
            // With no contact chosen there is no one to mail: a message without recipients is refused.
            if (!workflow.Settings.EmailRecipients.Any())
                return;
            string subject = string.Format(WorkflowsRes.ActionFailedErrorFormat, workflow.Name, workflow.LastFailedAction.Name);
            var messages = new List<string>();
            ProcessException(workflow.LastException, (ex, message) => messages.Add(message));
            EmailHelper.Send(workflow.Settings.EmailRecipients.Select(c => c.Email), subject, string.Join(Environment.NewLine + Environment.NewLine, messages), false);
        }

        public override WorkFlowAction Clone()
        {
            return new EmailWorkflowFailureAction();
        }
    }
}
