using LORRIRIA.Workflows.WorkFlowActions;

namespace LORRIRIA.Workflows.VMs.WorkFlowActions
{
    /// <summary>
    /// The editor of an action that has nothing to set.
    /// </summary>
    public class GenericWorkFlowActionVM : WorkflowActionPropertiesVM
    {
        public GenericWorkFlowActionVM(WorkFlowAction item, Helper_Classes.ViewService service)
            : base(item, service)
        {
        }
    }
}
