using System.Collections.ObjectModel;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// The commands a list's items offer in their context menu, such as restoring or deleting the
    /// selected datasets.
    /// </summary>
    public class CommandsViewModel : ObservableCollection<CommandViewModel>
    {
        public CommandsViewModel(params CommandViewModel[] commands)
            : base(commands)
        {
        }
    }
}
