// Stand-in for MTControls.Helpers.RelayCommand (the maker's control library, not available): an
// ICommand that runs a delegate, optionally guarded by a can-execute delegate.
using System;
using System.Windows.Input;

namespace MTControls.Helpers
{
    /// <summary>
    /// Runs the delegate on Execute; CanExecute is true without a guard, and is re-queried through
    /// CommandManager.RequerySuggested.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
