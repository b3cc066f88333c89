/*
 * Edits a real-time start action the same way as the download editor. BrowseCommand prompts for a
 * dataset folder via UIResponseHelpers with the shared view service and, on success, sets the
 * wrapped action's DatabaseFolder.
 */
using System.Windows.Input;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Workflows.WorkFlowActions;
using System.Windows;

namespace LORRIRIA.Workflows.VMs.WorkFlowActions
{
	public class RealTimeStartDeviceWorkFlowActionVM : WorkflowActionPropertiesVM
	{
		#region Fields (1) 

		private readonly ICommand _browseCommand;

		#endregion Fields 

		#region Constructors (1) 

		public RealTimeStartDeviceWorkFlowActionVM(RealTimeStartDeviceWorkFlowAction item,Helper_Classes.ViewService service)
			: base(item,service)
		{
			_browseCommand = new RelayCommand(SelectDatabaseFolder);
		}

		#endregion Constructors 

		#region Properties (1) 

		public ICommand BrowseCommand
		{
			get { return _browseCommand; }
		}

		#endregion Properties 

		#region Methods (1) 

		private void SelectDatabaseFolder(object a)
		{
			string path;
			// A false return from the prompt leaves DatabaseFolder untouched, so cancelling never
			// clears an existing path.
			if (UIResponseHelpers.PromptDatasetFolder(ViewService, out path))
				(Item as RealTimeStartDeviceWorkFlowAction).DatabaseFolder = path;
		}

		#endregion Methods 
	}
}
