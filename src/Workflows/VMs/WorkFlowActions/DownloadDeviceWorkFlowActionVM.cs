/*
 * Edits a device-download action. Its single browse command asks for a dataset folder through
 * UIResponseHelpers, using the base class's view service, and copies the result into the wrapped
 * action's DatabaseFolder.
 */
using System.Windows.Input;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Workflows.WorkFlowActions;
using System.Windows;

namespace LORRIRIA.Workflows.VMs.WorkFlowActions
{
	public class DownloadDeviceWorkFlowActionVM : WorkflowActionPropertiesVM
	{
		#region Fields (1) 

		private readonly ICommand _browseCommand;

		#endregion Fields 

		#region Constructors (1) 

		public DownloadDeviceWorkFlowActionVM(DownloadDeviceWorkFlowAction item,Helper_Classes.ViewService service)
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
			// Only a confirmed prompt overwrites DatabaseFolder; a cancelled one keeps the
			// previous value.
			if (UIResponseHelpers.PromptDatasetFolder(ViewService, out path))
				(Item as DownloadDeviceWorkFlowAction).DatabaseFolder = path;
		}

		#endregion Methods 
	}
}
