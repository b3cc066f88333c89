/*
 * Wraps each DatasetViewState in a SelectedEnableItemVM, so every item in the collection also
 * carries an IsEnabled flag.
 */
using MTControls.ViewModels;
using VelleNix;


namespace LORRIRIA.Reports.DSViewStates
{
    public class SelectedEnableItemCollectionVM : SelectedItemCollectionVM<DatasetViewState>
    {
        protected override SelectedItemVM<DatasetViewState> GetItemContainer(DatasetViewState item)
        {
            var vm = new SelectedEnableItemVM();
            vm.Item = item;
            return vm;
        }
    }
}
