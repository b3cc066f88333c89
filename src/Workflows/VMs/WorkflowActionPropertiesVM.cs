/*
 * Abstract base for every action editor. It passes the wrapped action to ViewModelBase, which
 * exposes it as Item, and keeps the view service that subclasses use to show their folder prompts
 * and dialogs.
 */
using MTControls.ViewModels;
using LORRIRIA.Workflows.WorkFlowActions;

namespace LORRIRIA.Workflows.VMs
{
	public abstract class WorkflowActionPropertiesVM : ViewModelBase<WorkFlowAction>
	{
		#region Fields (1) 

		private readonly Helper_Classes.ViewService _viewService;

		#endregion Fields 

		#region Constructors (1) 

		protected WorkflowActionPropertiesVM(WorkFlowAction item,Helper_Classes.ViewService service)
			: base(item)
		{
			_viewService = service;
		}

		#endregion Constructors 

		#region Properties (1) 


		protected Helper_Classes.ViewService ViewService
		{
			get { return _viewService; }
		}

		#endregion Properties 
	}
}
