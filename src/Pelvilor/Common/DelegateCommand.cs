/*
 * Adapts an Action and an optional Func<bool> to ICommand; both ignore the command parameter.
 */
using System;
using System.Windows.Input;

namespace Pelvilor.Common
{
    public class DelegateCommand : ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _execute;

        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Subscribers are forwarded to CommandManager.RequerySuggested, so WPF asks CanExecute
        /// again on its own and nothing here raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate, the command can always execute.
            if (this._canExecute == null)
            {
                return true;
            }

            return this._canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
