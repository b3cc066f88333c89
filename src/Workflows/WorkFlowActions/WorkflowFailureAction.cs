/*
 * Base for actions that report a workflow failure. Its ProcessException turns one exception into a
 * series of callbacks, one per exception, each with a display message. An AggregateException is
 * flattened first, so nested aggregates yield their innermost exceptions. A
 * DeviceWorkflowException produces a message listing each of its devices with the error. Any other
 * exception uses its inner message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelleNix;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    public abstract class WorkflowFailureAction : WorkFlowAction
    {
        #region Protected Methods

        protected void ProcessException(Exception actionException, Action<Exception, string> exceptionProcessor)
        {
            // A null exception means nothing to report. The check runs before the callback is
            // validated, so a null callback is accepted in that case.
            if (actionException == null)
            {
                return;
            }
            if(exceptionProcessor == null)
            {
                throw new ArgumentNullException(nameof(exceptionProcessor));
            }

            AggregateException aggregateException = actionException as AggregateException;
            Exception[] actionExceptions;
            if (aggregateException != null)
            {
                // Flatten unwraps nested aggregates. An aggregate holding A plus another aggregate
                // holding B and C yields A, B and C, so the callback runs three times.
                actionExceptions = aggregateException.Flatten().InnerExceptions.ToArray();
            }
            else
            {
                actionExceptions = new Exception[] { actionException };
            }

            foreach (Exception exception in actionExceptions)
            {
                DeviceWorkflowException workflowException = exception as DeviceWorkflowException;
                IEnumerable<string> deviceMessages;
                if (workflowException != null)
                {
                    //Each device of a device workflow exception gets its own message: the device first,
                    //followed by the error on its own line.
                    deviceMessages = workflowException.Devices.Select(device => $"{device.ToDisplayString()}\n{workflowException.GetInnerMessage()}");
                }
                else
                {
                    deviceMessages = new[] { exception.GetInnerMessage() };
                }

                // Device entries are joined by newlines. Two devices give one message with two
                // blocks, each a device line followed by the error line.
                string message = string.Join(Environment.NewLine, deviceMessages);
                exceptionProcessor(exception, message);
            }
        }

        #endregion Protected Methods
    }
}
