/*
 * Builds a target that names one device model, kept in DeviceModel.
 */
using VelleNix;

namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public partial class DeviceTypeWorkFlowTarget
    {
        public DeviceTypeWorkFlowTarget(Device.DeviceModel deviceModel)
        {
            DeviceModel = deviceModel;
        }
    }
}
