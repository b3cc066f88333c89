// Stand-in for MTCommon.ISelectedItem (the maker's shared library, not available): something with a
// selected item. LORRIRIA reads the selected item of each class itself, never through this
// interface, so it declares no member.
namespace MTCommon
{
    public interface ISelectedItem<T>
    {
    }
}
