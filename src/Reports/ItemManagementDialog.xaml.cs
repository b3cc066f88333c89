/*
 * Code-behind for a dialog that manages a list through its view model. Loading may trigger an
 * initial add, and closing through the button disposes the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MTCommon;
using MTControls;
using MTControls.ViewModels;
using MTControls.Helpers;

namespace LORRIRIA.Reports
{
    /// <summary>
    /// Interaction logic for ItemManagementDialog.xaml
    /// </summary>
    public partial class ItemManagementDialog : MTControls.IconlessWindow
    {
        public ItemManagementDialog()
        {
            InitializeComponent();
        }

        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window itself is passed as the command parameter, which the add command can use
            // as the owner of its selection dialog.
            var vm = DataContext as IAddRemove;
            if (vm != null)
                if (vm.AddOnLoad)
                    vm.AddCommand.Execute(this);
            if (lst.HasItems)
            {
                // The container for the first item exists only once the list has generated it; if
                // it has not, focus is left unchanged.
                var item = lst.ItemContainerGenerator.ContainerFromIndex(0) as ListBoxItem;
                if (item != null)
                    item.Focus();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as IDisposable;
            if (viewModel != null)
                viewModel.Dispose();
            Close();
        }
    }
}
