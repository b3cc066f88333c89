using System.Collections.Generic;
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    /// <summary>
    /// A trigger that fired and the devices it fired for.
    /// </summary>
    public class TriggerExecutionResult
    {
        public TriggerExecutionResult(WorkFlowTrigger trigger, IEnumerable<Device> devices)
        {
            Trigger = trigger;
            Devices = devices;
        }

        public WorkFlowTrigger Trigger { get; }

        public IEnumerable<Device> Devices { get; }
    }
}
