using System.Collections.ObjectModel;
using System.Windows.Input;
using MTCommon;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// A command as a menu shows it: the command, its text, the parameter it is run with and the
    /// commands of its submenu.
    /// </summary>
    public class CommandViewModel : NotifyPropertyChangedBase
    {
        private string _text;
        private ObservableCollection<CommandViewModel> _childCommands = new ObservableCollection<CommandViewModel>();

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

        public string Text
        {
            get { return _text; }
            internal set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>The parameter the command is run with.</summary>
        public object Parameter { get; }

        /// <summary>The commands of the submenu; empty when there is none.</summary>
        public virtual ObservableCollection<CommandViewModel> ChildCommands
        {
            get { return _childCommands; }
            set
            {
                _childCommands = value;
                OnPropertyChanged("ChildCommands");
            }
        }

        /// <summary>What the entry stands for: its parameter.</summary>
        public object Tag
        {
            get { return Parameter; }
        }
    }

    /// <summary>
    /// A list of objects of any kind, such as the commands of a menu.
    /// </summary>
    public class ObjectCollection : ObservableCollection<object>
    {
    }
}
