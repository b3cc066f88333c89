// Stand-in for MTControls.Helpers.IAddRemove (the maker's control library, not available): a list
// view model whose dialog can add an item as it opens.
namespace MTControls.Helpers
{
    public interface IAddRemove
    {
        bool AddOnLoad { get; }

        RelayCommand AddCommand { get; }
    }
}
