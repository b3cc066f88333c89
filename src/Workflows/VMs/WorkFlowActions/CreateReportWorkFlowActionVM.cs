/*
 * Edits a report-creation action through two browse commands. One prompts for a report folder
 * through UIResponseHelpers and stores it as DatabaseFolder. The other opens a single-selection
 * FolderSelectDialog, owned by the view's window handle, and stores the choice as FilePath.
 * PopupStaysOpen is set to true for the duration of either prompt and back to false afterwards.
 */
using System;
using System.Windows.Input;
using MTControls;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Workflows.WorkFlowActions;
using System.Windows;

namespace LORRIRIA.Workflows.VMs.WorkFlowActions
{
	public class CreateReportWorkFlowActionVM : WorkflowActionPropertiesVM
	{
		#region Fields (3) 

		private readonly ICommand _browseDatabaseCommand;
		private readonly ICommand _browseFileCommand;
		private bool _popupStaysOpen;

		#endregion Fields 

		#region Constructors (1) 

		public CreateReportWorkFlowActionVM(CreateReportWorkFlowAction item,Helper_Classes.ViewService service)
			: base(item,service)
		{
			_browseDatabaseCommand = new RelayCommand(SelectDatabaseFolder);
			_browseFileCommand = new RelayCommand(SelectFileFolder);
		}

		#endregion Constructors 

		#region Properties (3) 

		public ICommand BrowseDatabaseCommand
		{
			get { return _browseDatabaseCommand; }
		}

		public ICommand BrowseFileCommand
		{
			get { return _browseFileCommand; }
		}


		public bool PopupStaysOpen
		{
			get { return _popupStaysOpen; }
			private set
			{
				// Notification fires only when the value actually flips, so setting the same value
				// again stays silent.
				if (_popupStaysOpen.Equals(value))
					return;

				_popupStaysOpen = value;

				OnPropertyChanged("PopupStaysOpen");
			}
		}

		#endregion Properties 

		#region Methods (2) 

		private void SelectDatabaseFolder(object a)
		{
			PopupStaysOpen = true;
			string path;
			if (UIResponseHelpers.PromptReportFolder(ViewService, out path))
				(Item as CreateReportWorkFlowAction).DatabaseFolder = path;
			PopupStaysOpen = false;
		}

		private void SelectFileFolder(object a)
		{
			PopupStaysOpen = true;
			var dialog = new FolderSelectDialog();
			dialog.Title = Resources.SelectFolder;
			dialog.Multiselect = false;
			if (dialog.ShowDialog(ViewService.Handle))
				(Item as CreateReportWorkFlowAction).FilePath = dialog.FileName;
			PopupStaysOpen = false;
		}

		#endregion Methods 
	}
}
