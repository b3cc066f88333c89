// Stand-in for MTControls.ISelectedItem (the maker's control library, not available): something
// with a selected item.
namespace MTControls
{
    public interface ISelectedItem<T>
    {
        T SelectedItem { get; set; }
    }
}
