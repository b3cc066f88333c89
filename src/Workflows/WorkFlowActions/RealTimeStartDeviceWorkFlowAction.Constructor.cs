/*
 * Parameterless constructor of the real-time start action; it sets nothing.
 */
namespace LORRIRIA.Workflows.WorkFlowActions
{
    public partial class RealTimeStartDeviceWorkFlowAction
    {
        public RealTimeStartDeviceWorkFlowAction()
        {
        }
    }
}
