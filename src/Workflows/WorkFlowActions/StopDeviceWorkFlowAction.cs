/*
 * Stops each device of a triggered workflow. For each device passed to the per-device Execute, it
 * waits until the device is not busy, stops it, and writes an audit entry naming the workflow, the
 * serial number and the ID. The action stores no settings, so the serialization constructor and
 * Clone carry nothing over.
 */
using System;
using System.Runtime.Serialization;
using LORRIRIA.Security;
using VelleNix;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Stops devices.
    /// </summary>
    [Serializable]
    public class StopDeviceWorkFlowAction : MultipleDeviceWorkFlowAction
    {
        public StopDeviceWorkFlowAction()
        {
        }

        protected StopDeviceWorkFlowAction(SerializationInfo info, StreamingContext context) : this()
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name => WorkflowsRes.StopActionName;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Stops the device.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="workflow"></param>
        protected override void Execute(VelleNix.Device d, WorkFlow workflow)
        {
            // Stop is only issued once the device is no longer busy.
            d.WaitUntilNotBusy();
            d.Stop();
            // The inner Format builds a format string from the workflow name and the
            // stopped-device text; the outer Format fills it with the serial number and ID. No
            // usage statistic is recorded, unlike the start actions.
            Secure.WriteToAuditTrail(string.Format(string.Format(AuditTrailRes.WorkflowPerformedActionFormat, workflow.Name, AuditTrailRes.StoppedDeviceFormat), d.SerialNumber, d.ID));
        }

        public override WorkFlowAction Clone()
        {
            return new StopDeviceWorkFlowAction();
        }

        #endregion Protected Methods
    }
}
