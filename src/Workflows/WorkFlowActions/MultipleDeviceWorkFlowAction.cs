using System;
using System.Threading.Tasks;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// An action done to all the devices at once; each device that fails is reported with its
    /// error, together, once all are done.
    /// </summary>
    [Serializable]
    public abstract class MultipleDeviceWorkFlowAction : DeviceWorkFlowAction
    {
        public override void Execute(WorkFlowExecutionResult result)
        {
            Parallel.ForEach(result.DistinctDevices, device =>
            {
                try
                {
                    Execute(device, result.WorkFlow);
                }
                catch (Exception ex)
                {
                    throw new DeviceWorkflowException(ex, device);
                }
            });
        }
    }
}
