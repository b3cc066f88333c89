// Stand-in for MTControls.Helpers.ISelectedVM (the maker's control library, not available): a list
// of item view models with a selected one. LORRIRIA reads the selected one of each class itself,
// never through this interface, so it declares no member.
namespace MTControls.Helpers
{
    public interface ISelectedVM<T>
    {
    }
}
