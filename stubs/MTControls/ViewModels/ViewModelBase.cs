// Stand-in for MTControls.ViewModels.ViewModelBase (the maker's control library, not available):
// a view model of one item.
using MTCommon;

namespace MTControls.ViewModels
{
    public class ViewModelBase<T> : NotifyPropertyChangedBase
    {
        public ViewModelBase(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }
}
