// Stand-in for MTControls.ISelectedItem (the maker's control library, not available): something
// with a selected item. LORRIRIA reads the selected item of each class itself, never through this
// interface, so it declares no member.
namespace MTControls
{
    public interface ISelectedItem<T>
    {
    }
}
