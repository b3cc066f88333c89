// Stand-in for MTControls.Helpers.ISelectedVM (the maker's control library, not available): a list
// of item view models with a selected one.
using MTControls.ViewModels;

namespace MTControls.Helpers
{
    public interface ISelectedVM<T>
    {
        ViewModelBase<T> SelectedItem { get; set; }
    }
}
