/*
 * Builds the set of action editors a workflow step can choose from. Every action instance returned
 * by ActivatorHelper, except WorkflowFailureAction, is wrapped by GetActionPropertiesVM in its
 * type-specific properties view model. When an existing action is passed in, the fresh instance of
 * the same type is swapped for a wrapper around that action, so the editor shows its current
 * settings, and that wrapper becomes the selection. Otherwise the first entry is selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MTCommon;
using LORRIRIA.Workflows.WorkFlowActions;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Workflows.VMs
{
    public class WorkFlowActionVM : NotifyPropertyChangedBase
    {
        #region Fields (3) 

        private readonly Helper_Classes.ViewService _viewService;

		private Collection<WorkflowActionPropertiesVM> _availableActions;
		private WorkflowActionPropertiesVM _SelectedAction;

		#endregion Fields 

        #region Constructors (1) 

        public WorkFlowActionVM(WorkFlowAction sourceAction, Helper_Classes.ViewService service)
        {
	        // Must be assigned before the list is built, because GetActionPropertiesVM hands
	        // _viewService to every wrapper it creates.
	        _viewService = service;
            AvailableActions = new Collection<WorkflowActionPropertiesVM>(ActivatorHelper
			    .Activate<WorkFlowAction>()
                .Where(a => !(a is WorkflowFailureAction))
                .Select(a => GetActionPropertiesVM(a)).ToList());

	        if (sourceAction != null)
	        {
				// If no entry has the same runtime type, FirstOrDefault yields null and Remove
				// does nothing; the wrapper for the given action is still added, and in both cases
				// it ends up last in the list.
				AvailableActions.Remove(AvailableActions.FirstOrDefault(a => a.Item.GetType() == sourceAction.GetType()));
		        var newAction = GetActionPropertiesVM(sourceAction);
		        AvailableActions.Add(newAction);

	            SelectedAction = newAction;
	        }
	        else
	            SelectedAction = AvailableActions.FirstOrDefault();
        }

        #endregion Constructors 

        #region Properties (2) 

        public Collection<WorkflowActionPropertiesVM> AvailableActions
        {
            get { return _availableActions; }
            private set { _availableActions = value; }
        }

        public WorkflowActionPropertiesVM SelectedAction
        {
            get { return _SelectedAction; }
            set
            {
                // This is a reference comparison, so reassigning the same wrapper raises no change
                // notification.
                if (value == _SelectedAction)
                    return;

                _SelectedAction = value;

                OnPropertyChanged("SelectedAction");
            }
        }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        public WorkflowActionPropertiesVM GetActionPropertiesVM(WorkFlowAction action)
        {
	        // Each known action type gets its dedicated editor, and any other type falls back to
	        // GenericWorkFlowActionVM. Because "is" also matches subclasses, a subclass of one of
	        // these types takes the first branch that matches.
	        if (action is DownloadDeviceWorkFlowAction)
		        return new WorkFlowActions.DownloadDeviceWorkFlowActionVM(action as DownloadDeviceWorkFlowAction, _viewService);

	        if (action is RealTimeStartDeviceWorkFlowAction)
		        return new WorkFlowActions.RealTimeStartDeviceWorkFlowActionVM(action as RealTimeStartDeviceWorkFlowAction, _viewService);

            if (action is SendEmailWorkFlowAction)
		        return new WorkFlowActions.SendEmailWorkFlowActionVM(action as SendEmailWorkFlowAction, _viewService);

            if (action is CreateReportWorkFlowAction)
                return new WorkFlowActions.CreateReportWorkFlowActionVM(action as CreateReportWorkFlowAction, _viewService);
			
			return new WorkFlowActions.GenericWorkFlowActionVM(action, _viewService);
		}

		#endregion Methods 


    }
}
