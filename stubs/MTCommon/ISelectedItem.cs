// Stand-in for MTCommon.ISelectedItem (the maker's shared library, not available): something with a
// selected item.
namespace MTCommon
{
    public interface ISelectedItem<T>
    {
        T SelectedItem { get; set; }
    }
}
