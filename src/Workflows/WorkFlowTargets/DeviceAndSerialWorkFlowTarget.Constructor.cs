/*
 * Builds a target that names a device model and a serial.
 */
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public partial class DeviceAndSerialWorkFlowTarget
    {
        public DeviceAndSerialWorkFlowTarget(Device.DeviceModel model, string serial)
        {
            Model = model;
            Serial = serial;
        }
    }
}
