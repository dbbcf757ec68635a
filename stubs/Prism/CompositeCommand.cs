// Stand-in for Prism's CompositeCommand (Prism.Commands): a command that runs the commands registered
// with it, and can run when all of them can.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Prism.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            _commands.Add(command);
            command.CanExecuteChanged += OnChildCanExecuteChanged;
            OnChildCanExecuteChanged(this, EventArgs.Empty);
        }

        public void UnregisterCommand(ICommand command)
        {
            _commands.Remove(command);
            command.CanExecuteChanged -= OnChildCanExecuteChanged;
            OnChildCanExecuteChanged(this, EventArgs.Empty);
        }

        public bool CanExecute(object parameter) => _commands.Count > 0 && _commands.All(c => c.CanExecute(parameter));

        public void Execute(object parameter)
        {
            foreach (var command in _commands.ToList())
            {
                command.Execute(parameter);
            }
        }

        private void OnChildCanExecuteChanged(object sender, EventArgs e) => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
