/*
 * Event data that names the device a trigger event is about.
 */
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowTriggers
{
    public partial class DeviceTriggerEventArgs
    {
        public DeviceTriggerEventArgs(Device device)
        {
            Device = device;
        }
    }
}
