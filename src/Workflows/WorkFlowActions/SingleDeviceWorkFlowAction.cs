/*
 * Calls the device-level Execute overload once for each distinct device across the triggers, in
 * turn. An exception from any device is wrapped in a DeviceWorkflowException carrying that device
 * and rethrown. This ends the loop, so later devices are not processed.
 */
using System;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    public abstract class SingleDeviceWorkFlowAction : DeviceWorkFlowAction
    {
        /// <summary>
        /// Executes this <see cref="WorkFlowAction"/>.
        /// </summary>
        /// <param name="result"></param>
        public override void Execute(WorkFlowExecutionResult result)
        {
            foreach (var device in result.DistinctDevices)
            {
                try
                {
                    Execute(device, result.WorkFlow);
                }
                catch (Exception ex)
                {
                    throw new DeviceWorkflowException(ex, device);
                }
            }
        }
    }
}
