/*
 * Parameterless constructor for the device-ID target; it sets nothing.
 */
namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public partial class DeviceIDWorkFlowTarget
    {
        public DeviceIDWorkFlowTarget()
        {
        }
    }
}
