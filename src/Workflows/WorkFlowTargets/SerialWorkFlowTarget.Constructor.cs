/*
 * Parameterless constructor for the serial target; it sets nothing.
 */
namespace LORRIRIA.Workflows.WorkFlowTargets
{
    public partial class SerialWorkFlowTarget
    {
        public SerialWorkFlowTarget()
        {
        }
    }
}
