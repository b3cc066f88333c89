/*
 * Starts each device of a triggered workflow with a quick start. For each device passed to the
 * per-device Execute, it waits until the device is not busy and starts it. It then records a
 * quick-start usage statistic and writes an audit entry naming the workflow, the serial number and
 * the ID. The action stores no settings, so the serialization constructor and Clone carry nothing
 * over.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Threading;
using Microsoft.VisualBasic.ApplicationServices;
using LORRIRIA.Security;
using LORRIRIA.UsageStatistics;
using VelleNix;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Starts devices using quick start.
    /// </summary>
    [Serializable]
    public class QuickStartDeviceWorkFlowAction : MultipleDeviceWorkFlowAction
    {
        public QuickStartDeviceWorkFlowAction()
        {
        }

        /// <summary>
        /// No fields are stored, so nothing is read from info.
        /// </summary>
        protected QuickStartDeviceWorkFlowAction(SerializationInfo info, StreamingContext context) : this()
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name => WorkflowsRes.QuickStartActionName;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Starts the device.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="workflow"></param>
        protected override void Execute(VelleNix.Device d, WorkFlow workflow)
        {
            // Start is only issued once the device is no longer busy.
            d.WaitUntilNotBusy();
            d.Start();
            StatisticsManager.UsageStats.AppendStartStatistics(d, LORRIRIA.UsageStatistics.UsageStatistics.StartType.QuickStart);
            // Format runs twice: the inner call fills in the workflow name and the started-device
            // text, and the outer call fills that result's placeholders with the serial number and
            // ID.
            Secure.WriteToAuditTrail(string.Format(string.Format(AuditTrailRes.WorkflowPerformedActionFormat, workflow.Name, AuditTrailRes.StartedDeviceFormat), d.SerialNumber, d.ID));
        }

        public override WorkFlowAction Clone()
        {
            return new QuickStartDeviceWorkFlowAction();
        }

        #endregion Protected Methods
    }
}
