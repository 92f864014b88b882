/*
 * Wraps a parameterless action as a WPF ICommand whose executability is a stored flag, not a
 * computed one. The owner flips the flag with ChangeCanExecute, which raises CanExecuteChanged so
 * bound controls ask again.
 */
using System;
using System.Windows.Input;

namespace SOLNONEX.Office.Shared.Classes
{
    /// <summary>
    /// A command that runs an action; whether it can run is set by its owner.
    /// </summary>
    public class SimpleCommand : ICommand
    {
        private readonly Action _execute;
        private bool _canExecute;

        public SimpleCommand(Action execute, bool canExecute = true)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            // The flag is checked again here, so a direct call while disabled does nothing; a null
            // action is ignored and the parameter is never used.
            if (_canExecute && _execute != null) { _execute(); }
        }

        public void ChangeCanExecute(bool canExecute)
        {
            // Only a real change raises the event.
            if (_canExecute == canExecute) { return; }
            _canExecute = canExecute;
            CanExecuteChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
