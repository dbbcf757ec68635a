using System;
using System.Windows.Input;

namespace PrideZa.Mvvm.Command
{
  /// <summary>
  /// Base of the commands that tell when they can run: they can unless they say otherwise, and they
  /// tell their buttons again when their state may have changed.
  /// </summary>
  public abstract class CommandBaseWithValidation : ICommand
  {
    public event EventHandler CanExecuteChanged;

    public virtual bool CanExecute(object parameter) => true;

    public abstract void Execute(object parameter);

    public void RaiseCanExecuteChanged()
    {
      CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
