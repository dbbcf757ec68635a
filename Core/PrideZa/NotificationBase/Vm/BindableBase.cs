using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace PrideZa.NotificationBase.Vm
{
  /// <summary>
  /// Base of the notifying objects: raises PropertyChanged for a named property.
  /// </summary>
  [DataContract]
  public abstract class BindableBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged; an empty name tells that every property changed.
    /// </summary>
    protected virtual void RaisePropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// True when a handler is subscribed to PropertyChanged.
    /// </summary>
    protected bool AreThereAnySubscriptionsToPropertyChanged()
    {
      return PropertyChanged != null;
    }
  }
}
