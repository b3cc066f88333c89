using System.Collections.ObjectModel;
using System.Windows.Input;
using MTCommon;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A command as a menu shows it: the command and its text.
    /// </summary>
    public class CommandViewModel : NotifyPropertyChangedBase
    {
        public CommandViewModel(ICommand command, string text)
        {
            Command = command;
            Text = text;
        }

        public ICommand Command { get; set; }

        public string Text { get; }
    }

    /// <summary>
    /// A list of objects of any kind, such as the commands of a menu.
    /// </summary>
    public class ObjectCollection : ObservableCollection<object>
    {
    }
}
