/*
 * Handles the graph's line and time-marker commands. The toggle commands flip visibility on the
 * ValueLine or TimeMarkerCollection passed as sender. The add and manage commands open a non-modal
 * management dialog bound to a line or marker view model, and the add commands set AddOnLoad so
 * the dialog starts by adding an item. Both dialog paths go through DisplayManagementDialog, and
 * CommandStyleSelector picks a resource style from the command parameter's type.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using LORRIRIA.Helper_Classes;

namespace LORRIRIA.Reports.Graph
{
	public partial class MTGraph : MTReport
	{
        private bool CanAccessLineOptions(object sender)
		{
			// Line options are available only when the graph has children and is not locked,
			// read-only or in an expired trial. The sender is ignored.
			return Children != null && Children.Count > 0 && !IsLocked && !IsReadOnly && !LORRIRIA.Security.Secure.IsTrialExpired;
		}

        private void ToggleLineCommand_Executed(object sender)
		{
			// Senders of any other type are ignored without error.
			ValueLine line = sender as ValueLine;
			if (line != null)
			{
				line.IsUserVisible = !line.IsUserVisible;
			}
		}

		private void AddValueLineCommand_Executed(object sender)
		{
			DisplayLineDialog(autoAdd: true);
		}

		private void ManageLinesCommand_Executed(object sender)
		{
			DisplayLineDialog();
		}

		private void DisplayLineDialog(bool autoAdd = false)
		{
			ValueLinePropertiesVM context = new ValueLinePropertiesVM(this);
			context.AddOnLoad = autoAdd;
			DisplayManagementDialog(context);
		}

		private void DisplayManagementDialog(object context)
		{
			ItemManagementDialog dlg = new ItemManagementDialog() { DataContext = context };
			dlg.Owner = Application.Current.MainWindow;
			// The dialog is opened with Show, so it is modeless. Closing it drops the local
			// reference and gives focus back to the main window.
			dlg.Closed += delegate { dlg = null; Application.Current.MainWindow.Activate(); };
			dlg.Show();
		}

		private void ToggleTimeMarkerCollectionCommand_Executed(object sender)
		{
			TimeMarkerCollection collection = sender as TimeMarkerCollection;
			if (collection != null)
			{
				collection.IsVisible = !collection.IsVisible;
			}
		}

		private void AddTimeMarkerCollectionCommand_Executed(object sender)
		{
			DisplayMarkerDialog(autoAdd: true);
		}

		private void ManageTimeMarkerCollectionsCommand_Executed(object sender)
		{
			DisplayMarkerDialog();
		}

		private void DisplayMarkerDialog(bool autoAdd = false)
		{
			TimeMarkerCollectionManagementVM context = new TimeMarkerCollectionManagementVM(this);
			context.AddOnLoad = autoAdd;
			DisplayManagementDialog(context);
		}

		private bool IsProviderSelected(DataGraphProvider p) { return Children.SelectedItems.Contains(p.View); }

		private sealed class CommandStyleSelector : StyleSelector
		{
			public override Style SelectStyle(object item, DependencyObject container)
			{
				CommandViewModel command = item as CommandViewModel;
				if (command != null)
				{
					// ValueLine is checked before TimeMarkerCollection. Other parameters and
					// non-command items fall through to the default style.
					if (command.Parameter is ValueLine)
					{
						return (Style)Application.Current.Resources[StringLookup.A(1974610440)];
					}
					if (command.Parameter is TimeMarkerCollection)
					{
						return (Style)Application.Current.Resources[StringLookup.A(1974610665)];
					}
				}
				return (Style)Application.Current.Resources[StringLookup.A(1974610655)];
			}
		}
    }
}
