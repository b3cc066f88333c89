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

        /// <summary>A command with what it acts on, which its menu item passes to it.</summary>
        public CommandViewModel(ICommand command, string text, object parameter)
            : this(command, text)
        {
            Parameter = parameter;
        }

        public ICommand Command { get; set; }

        public string Text { get; set; }

        /// <summary>What the command acts on.</summary>
        public object Parameter { get; }

        /// <summary>What the entry stands for: its parameter.</summary>
        public object Tag
        {
            get { return Parameter; }
        }

        /// <summary>The entries of the command's submenu.</summary>
        public virtual ObservableCollection<CommandViewModel> ChildCommands { get; set; } = new ObservableCollection<CommandViewModel>();
    }

    /// <summary>
    /// A list of objects of any kind, such as the commands of a menu.
    /// </summary>
    public class ObjectCollection : ObservableCollection<object>
    {
    }
}
