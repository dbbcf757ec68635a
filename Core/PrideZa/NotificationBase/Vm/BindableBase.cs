using System.ComponentModel;

namespace PrideZa.NotificationBase.Vm
{
  /// <summary>
  /// Base of the view models and data that tell their bindings of changed properties.
  /// </summary>
  public abstract class BindableBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// An empty name tells that every property changed.
    /// </summary>
    public void RaisePropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected bool AreThereAnySubscriptionsToPropertyChanged()
    {
      return PropertyChanged != null;
    }
  }
}
